/*
 * Lists stored travel bugs in a checkbox list view with a five-button toolbar: refresh, add,
 * delete, edit and go to cache. ParentChanged gives each button an image, and the click handler
 * picks its action from that ImageIndex. Selection and check changes show or hide the delete, edit
 * and go-to buttons. Delete works on checked rows, falling back to the selected row or the whole
 * list, and each delete or refresh rebuilds the rows from TravelBug.GetTravelBugs. Column widths
 * and sort order are read from Settings in the constructor and written back on Dispose.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Microsoft.WindowsCE.Forms;
using Brarira.Framework;
using Brarira.Framework.CE;
using Brarira.Framework.Forms;
using Brarira.Windows.Forms;
using Ixrinex.GeoScout;
using Program = Brarira.Framework.CE.Program;
using Exception = System.Exception;

public sealed class TravelBugListPage : Brarira.Framework.Forms.PageControl
{
	private System.ComponentModel.IContainer components;
	private Brarira.Windows.Forms.ListView travelBugListView;
	private Progress progress;
	/// <summary>
	/// Stops the ItemCheck handler from re-entering itself, since setting item.Checked inside it
	/// raises ItemCheck again.
	/// </summary>
	private bool isChecking = false;

	public TravelBugListPage()
	{
		InitializeComponent();
		toolBar.Buttons.Add(new ToolBarButton());
		toolBar.Buttons.Add(new ToolBarButton());
		toolBar.Buttons.Add(new ToolBarButton());
		toolBar.Buttons.Add(new ToolBarButton());
		toolBar.Buttons.Add(new ToolBarButton());
		// Delete, edit and go-to stay hidden until the selection or check handlers reveal them.
		toolBar.Buttons[2].Visible = false;
		toolBar.Buttons[3].Visible = false;
		toolBar.Buttons[4].Visible = false;
		toolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(TravelBugList_ButtonClick);
		toolBar.ParentChanged += new System.EventHandler(TravelBugList_ParentChanged);

		travelBugListView.Font = new System.Drawing.Font("Tahoma", 7, System.Drawing.FontStyle.Regular);
		travelBugListView.Columns.Add(new Brarira.Windows.Forms.ColumnHeader(Strings.Name, 50, System.Windows.Forms.HorizontalAlignment.Left));
		travelBugListView.Columns.Add(new Brarira.Windows.Forms.ColumnHeader(Strings.Code, 50, System.Windows.Forms.HorizontalAlignment.Left));
		travelBugListView.Columns.Add(new Brarira.Windows.Forms.ColumnHeader(Strings.Owner, 50, System.Windows.Forms.HorizontalAlignment.Left));
		travelBugListView.Columns.Add(new Brarira.Windows.Forms.ColumnHeader(Strings.Retrieved, 50, System.Windows.Forms.HorizontalAlignment.Left));
		travelBugListView.Columns.Add(new Brarira.Windows.Forms.ColumnHeader(Strings.Placed, 50, System.Windows.Forms.HorizontalAlignment.Left));
		travelBugListView.Columns.Add(new Brarira.Windows.Forms.ColumnHeader(Strings.Tracker, 50, System.Windows.Forms.HorizontalAlignment.Left));
		travelBugListView.Columns.Add(new Brarira.Windows.Forms.ColumnHeader(Strings.TrackerCode, 50, System.Windows.Forms.HorizontalAlignment.Left));
		// The layout is restored before PopulateListView, whose final Sort uses this SortIndex.
		travelBugListView.ColumnWidths = Settings.TravelBugListColumnWidths;
		travelBugListView.SortIndex = Settings.TravelBugListSortIndex;

		PopulateListView();
	}

	protected override void Dispose(bool disposing)
	{
		try
		{
			// The empty catch means a failure while saving the layout does not stop the components
			// and the base from being disposed.
			Settings.TravelBugListColumnWidths = travelBugListView.ColumnWidths;
			Settings.TravelBugListSortIndex = travelBugListView.SortIndex;
		}
		catch
		{
		}
		if (disposing && (null != components))
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		this.travelBugListView = new Brarira.Windows.Forms.ListView();
		this.SuspendLayout();

		this.travelBugListView.CheckBoxes = true;
		this.travelBugListView.Dock = System.Windows.Forms.DockStyle.Fill;
		this.travelBugListView.FullRowSelect = true;
		this.travelBugListView.Location = new System.Drawing.Point(0, 0);
		this.travelBugListView.Name = "travelBugListVIew";
		this.travelBugListView.Size = new System.Drawing.Size(240, 310);
		this.travelBugListView.SortIndex = -1;
		this.travelBugListView.TabIndex = 2;
		this.travelBugListView.View = System.Windows.Forms.View.Details;
		this.travelBugListView.SelectedIndexChanged +=
			new System.EventHandler(delegate(object sender, EventArgs e)
			{
				toolBar.Buttons[2].Visible = (travelBugListView.SelectedIndices.Count > 0);
				toolBar.Buttons[3].Visible = (travelBugListView.SelectedIndices.Count > 0);
				toolBar.Buttons[4].Visible =
					(travelBugListView.SelectedIndices.Count > 0 &&
					travelBugListView.Items[travelBugListView.SelectedIndices[0]].SubItems[1].Text != string.Empty);
			});
		this.travelBugListView.ItemCheck +=
			new System.Windows.Forms.ItemCheckEventHandler((sender, e) =>
			{
				if (isChecking)
				{
					return;
				}
				isChecking = true;
				ListViewItem item = travelBugListView.Items[e.Index];
				item.Checked = (e.NewValue == System.Windows.Forms.CheckState.Checked);
				isChecking = false;
				toolBar.Buttons[2].Visible = 
					(travelBugListView.SelectedIndices.Count > 0 ||
					item.Checked ||
					GetCheckedCount() > 0);
			});

		this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		this.Caption = Strings.TravelBugs;
		this.Controls.Add(this.travelBugListView);
		this.Name = "TravelBugList";
		this.ResumeLayout(false);
	}

	private void TravelBugList_ParentChanged(object sender, EventArgs e)
	{
		// ButtonClick switches on ImageIndex, so changing an image here changes the action that
		// button runs.
		toolBar.Buttons[0].ImageIndex = (int)ToolBarImage.Refresh;
		toolBar.Buttons[1].ImageIndex = (int)ToolBarImage.New;
		toolBar.Buttons[2].ImageIndex = (int)ToolBarImage.Delete;
		toolBar.Buttons[3].ImageIndex = (int)ToolBarImage.Edit;
		toolBar.Buttons[4].ImageIndex = (int)ToolBarImage.Goto;
		toolBar.Buttons[0].ToolTipText = Strings.Refresh;
		toolBar.Buttons[1].ToolTipText = Strings.Add;
		toolBar.Buttons[2].ToolTipText = Strings.Delete;
		toolBar.Buttons[3].ToolTipText = Strings.Edit;
		toolBar.Buttons[4].ToolTipText = Strings.GoToCache;
	}

	private void TravelBugList_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
	{
		Cursor.Current = Cursors.WaitCursor;
		ListViewItem item = null;
		TravelBug travelBug = null;
		// When a row is selected, its bug is reloaded from the Id kept in Tag. If that throws
		// DataNotFoundException, the stale row is removed, a warning is shown and the click is
		// dropped, whichever button was pressed.
		if (travelBugListView.SelectedIndices.Count > 0)
		{
			item = travelBugListView.Items[travelBugListView.SelectedIndices[0]];
			try
			{
				travelBug = new TravelBug((int)item.Tag);
			}
			catch (DataNotFoundException e1)
			{
				travelBugListView.Items.Remove(item);
				Cursor.Current = Cursors.Default;
				MessageBox.Show(e1.Message, Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				return;
			}
		}
		switch (e.Button.ImageIndex)
		{
			case (int)ToolBarImage.Refresh:
				PopulateListView();
				break;
			case (int)ToolBarImage.New:
				travelBug = new TravelBug();
				(Parent as MainForm).ShowPage(Function.TravelBugDetail, travelBug);
				break;
			case (int)ToolBarImage.Delete:
				// DeleteCheckedTravelBugs works out its own rows from the check marks and the
				// selection.
				DeleteCheckedTravelBugs(sender, e);
				break;
			case (int)ToolBarImage.Edit:
				(Parent as MainForm).ShowPage(Function.TravelBugDetail, travelBug);
				break;
			case (int)ToolBarImage.Goto:
				(Parent as MainForm).ShowPage(Function.CacheDetail, travelBug.Cache);
				break;
		}
		HideInputPanel();
		Cursor.Current = Cursors.Default;
	}

	internal void DeleteCheckedTravelBugs(object sender, EventArgs e)
	{
		int count = 0;
		// This may check rows itself and sets count; false means the user declined to delete the
		// whole list.
		if (!EnsureSelectedTravelBugs(ref count))
		{
			return;
		}

		// confirm
		if (MessageBox.Show(Strings.ConfirmDeleteTravelBugs, Program.Title, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
		{
			return;
		}
		progress = new Progress();
		progress.Show(Strings.TravelBugsInMemory, false);
		try
		{
			TravelBug travelBug;
			foreach (ListViewItem item in travelBugListView.Items)
			{
				if (item.Checked)
				{
					travelBug = new TravelBug((int)item.Tag);
					// The count from EnsureSelectedTravelBugs goes to the progress display along
					// with each bug's code.
					progress.Increment(Strings.Deleting + " " + travelBug.Code, count, Brarira.Framework.ProgressBar.Primary);
					try
					{
						// A failed delete only shows a message, and the loop moves on to the next
						// checked row.
						travelBug.Delete();
					}
					catch (Exception e1)
					{
						MessageBox.Show(Strings.CouldNotDeleteTravelBug + e1.Message, Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
					}
				}
			}
		}
		catch (Brarira.Framework.ActionCancelledException)
		{
			// nothing to do
		}
		catch (ApplicationException e1)
		{
			MessageBox.Show(e1.Message, Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
		}
		catch (Exception e1)
		{
			MessageBox.Show(Strings.UnexpectedError + e1.Message, Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
		}
		finally
		{
			// Rebuilding in finally removes deleted rows and clears every check, even after a
			// cancel or an error.
			PopulateListView();
			progress.Stop();
			progress.Dispose();
			progress = null;
		}
	}

	/// <summary>
	/// Fallback order: checked rows win; with none checked, the selected row is checked; with no
	/// selection, every row is checked after confirmation. Example: 0 checked and 1 selected gives
	/// count 1.
	/// </summary>
	private bool EnsureSelectedTravelBugs(ref int count)
	{
		count = GetCheckedCount();
		if (count == 0)
		{
			if (travelBugListView.SelectedIndices.Count == 0)
			{
				// we are working with whole list
				if (MessageBox.Show(Strings.ConfirmDeleteAllTravelBugs, Program.Title, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Cancel)
				{
					return false;
				}
				CheckAllItems(this, EventArgs.Empty);
				count = travelBugListView.Items.Count;
			}
			else
			{
				travelBugListView.Items[travelBugListView.SelectedIndices[0]].Checked = true;
				count = 1;
			}
		}
		return true;
	}

	private int GetCheckedCount()
	{
		int count = 0;
		foreach (ListViewItem item in travelBugListView.Items)
		{
			// A row whose state cannot be read is skipped and simply not counted.
			try
			{
				if (item.Checked)
				{
					count++;
				}
			}
			catch
			{
			}
		}
		return count;
	}

	internal void CheckAllItems(object sender, EventArgs e)
	{
		foreach (ListViewItem item in travelBugListView.Items)
		{
			item.Checked = true;
		}
	}

	private void PopulateListView()
	{
		// Parent is null while the constructor builds the page, so the input panel is only
		// disabled once the page is attached.
		if (base.Parent != null)
		{
			base.Parent.InputPanel.Enabled = false;
		}
		travelBugListView.BeginUpdate();
		// All rows are rebuilt from storage on every call, and each row's Tag keeps the Id used to
		// reload its bug later.
		travelBugListView.Items.Clear();
		foreach (TravelBug travelBug in TravelBug.GetTravelBugs(-1, false))
		{
			ListViewItem item = new ListViewItem(travelBug.Name);
			// SubItems[1] holds the cache code, which the selection handler tests before showing
			// the go-to button.
			item.SubItems.Add(travelBug.CacheCode);
			item.SubItems.Add(travelBug.Owner);
			item.SubItems.Add(travelBug.RetrievedCacheCode);
			item.SubItems.Add(travelBug.PlacedCacheCode);
			item.SubItems.Add(travelBug.Code);
			item.SubItems.Add(travelBug.TrackerId);
			item.Tag = travelBug.Id;
			travelBugListView.Items.Add(item);
			// set the color of the item
			if (travelBug.RetrievedDate != DateTime.MinValue)
			{
				// Green means retrieved and placed, and red means retrieved but not yet placed. A
				// bug with no retrieved date keeps the default colour, with DateTime.MinValue
				// standing for an unset date.
				if (travelBug.PlacedDate != DateTime.MinValue)
				{
					item.ForeColor = System.Drawing.Color.Green;
				}
				else
				{
					item.ForeColor = System.Drawing.Color.Red;
				}
			}
		}
		travelBugListView.EndUpdate();
		// Sorting after EndUpdate applies the SortIndex restored from Settings.
		travelBugListView.Sort();
	}
}
