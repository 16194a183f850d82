/*
 * Dialog for choosing which data sets to export and an optional start date, with each checkbox
 * preset and read through a getter/setter pair. The constructor restores the saved maximum count
 * from Settings and sets the start date to 30 days before today. Two check-state handlers keep the
 * date picker and the count box enabled only while their own checkbox is ticked.
 */
using System;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;

using Ixrinex.GeoScout;
using Brarira.Windows.Forms;

public sealed partial class LogFilterDialog : Brarira.Framework.Forms.Dialog
{
	private System.Windows.Forms.Button bnExport;
	private System.Windows.Forms.Button bnCancel;
	private Microsoft.WindowsCE.Forms.InputPanel inputPanel;
	private System.Windows.Forms.CheckBox cbExportWaypoints;
	private System.Windows.Forms.CheckBox cbExportTrack;
	private System.Windows.Forms.CheckBox cbExportRoute;
	private System.Windows.Forms.CheckBox cbExportLogs;
	private System.Windows.Forms.DateTimePicker dtpLogFrom;
	private System.Windows.Forms.CheckBox cbExportLogsFrom;
	private Brarira.Windows.Forms.TextBox tbMaxLogs;
	private System.Windows.Forms.Label lbMax;
	private System.Windows.Forms.CheckBox cbExportLandmarks;
	private System.Windows.Forms.CheckBox cbExportImages;
	

	public LogFilterDialog()
	{
		InitializeComponent();

		// load cached values

		// MaxLogCount
		if (Settings.MaxLogCount > 0)
		{
			// Only a positive saved count replaces the designer default of 0, so a first run
			// leaves the box at 0.
			this.tbMaxLogs.NumericValue = Settings.MaxLogCount;
		}

		// Midnight of today minus 30 days; it only takes effect once the date checkbox is ticked.
		this.dtpLogFrom.Value = DateTime.Today.AddDays(-30);
	}

	public void SetSinceEnabled(bool enabled)
	{
		this.cbExportLogsFrom.Enabled = enabled;
		this.dtpLogFrom.Enabled = enabled;

		// Clearing the tick makes GetSinceDate return DateTime.MaxValue and raises the check-state
		// handler, which disables the picker.
		if (! enabled)
		{
			this.cbExportLogsFrom.Checked = false;
			this.dtpLogFrom.Value = DateTime.Today;
		}
	}

	public bool GetAllLogs()
	{
		return cbExportRoute.Checked;
	}

	public void SetAllLogs(bool value)
	{
		cbExportRoute.Checked = value;
	}

	public bool GetMaxCount()
	{
		return cbExportWaypoints.Checked;
	}

	public void SetMaxCount(bool value)
	{
		cbExportWaypoints.Checked = value;
	}

	public bool GetDrafts()
	{
		return cbExportLogs.Checked;
	}

	public void SetDrafts(bool value)
	{
		cbExportLogs.Checked = value;
	}

	public bool GetFound()
	{
		return cbExportTrack.Checked;
	}

	public void SetFound(bool value)
	{
		cbExportTrack.Checked = value;
	}

	public bool GetOwn()
	{
		return cbExportImages.Checked;
	}

	public void SetOwn(bool value)
	{
		cbExportImages.Checked = value;
	}

	public bool GetFavorites()
	{
		return cbExportLandmarks.Checked;
	}

	public void SetFavorites(bool value)
	{
		cbExportLandmarks.Checked = value;
	}

	public DateTime GetSinceDate()
	{
		if (cbExportLogsFrom.Checked)
		{
			return dtpLogFrom.Value;
		}
		else
		{
			// DateTime.MaxValue stands for no start date.
			return DateTime.MaxValue;
		}
	}

	private void cbExportLogsFrom_CheckStateChanged(object sender, System.EventArgs e)
	{
		this.dtpLogFrom.Enabled = this.cbExportLogsFrom.Checked;
	}

	private void cbExportWaypoints_CheckStateChanged(object sender, System.EventArgs e)
	{
		// The export click validates and saves this count only while this box is ticked.
		this.tbMaxLogs.Enabled = this.cbExportWaypoints.Checked;
	}
}
