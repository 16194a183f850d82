using System;
using System.Windows.Forms;
using Ixrinex.GeoScout;

partial class LogFilterDialog
{
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// 使用されているリソースをすべてクリーンアップします。
    /// </summary>
    /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Windows フォーム デザイナで生成されたコード

    /// <summary>
    /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
    /// コード エディタで変更しないでください。
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.bnExport = new System.Windows.Forms.Button();
        this.bnCancel = new System.Windows.Forms.Button();
        this.inputPanel = new Microsoft.WindowsCE.Forms.InputPanel(this.components);
        this.cbExportWaypoints = new System.Windows.Forms.CheckBox();
        this.cbExportLogs = new System.Windows.Forms.CheckBox();
        this.cbExportTrack = new System.Windows.Forms.CheckBox();
        this.cbExportRoute = new System.Windows.Forms.CheckBox();
        this.dtpLogFrom = new System.Windows.Forms.DateTimePicker();
        this.cbExportLogsFrom = new System.Windows.Forms.CheckBox();
        this.tbMaxLogs = new Brarira.Windows.Forms.TextBox();
        this.lbMax = new System.Windows.Forms.Label();
        this.cbExportLandmarks = new System.Windows.Forms.CheckBox();
        this.cbExportImages = new System.Windows.Forms.CheckBox();
        this.SuspendLayout();
        // 
        // bnExport
        // 
        this.bnExport.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.bnExport.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
        this.bnExport.Location = new System.Drawing.Point(154, 174);
        this.bnExport.Name = "bnExport";
        this.bnExport.Size = new System.Drawing.Size(70, 20);
        this.bnExport.TabIndex = 10;
        this.bnExport.Text = "Cancel";
        // 
        // bnCancel
        // 
        this.bnCancel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
        this.bnCancel.Location = new System.Drawing.Point(78, 174);
        this.bnCancel.Name = "bnCancel";
        this.bnCancel.Size = new System.Drawing.Size(70, 20);
        this.bnCancel.TabIndex = 9;
        this.bnCancel.Text = "Export";
        this.bnCancel.Click += new System.EventHandler((object sender, System.EventArgs e) =>
            {
                if (!this.cbExportLogs.Checked && !this.cbExportWaypoints.Checked && !this.cbExportTrack.Checked
                    && !this.cbExportImages.Checked && !this.cbExportLandmarks.Checked && !this.cbExportRoute.Checked)
                {
                    MessageBox.Show("Please select at least one parameter to Export.",
                        Brarira.Framework.CE.Program.Title,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning,
                        MessageBoxDefaultButton.Button1);
                    return;
                }

                if (this.cbExportWaypoints.Checked)
                {
                    try
                    {
                        tbMaxLogs.Validate();
                    }
                    catch (Brarira.Windows.Forms.ValidationException ex)
                    {
                        MessageBox.Show(ex.Message,
                            Brarira.Framework.CE.Program.Title,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Warning,
                            MessageBoxDefaultButton.Button1);

                        return;
                    }

                    Settings.MaxLogCount = (int)tbMaxLogs.NumericValue;
                    Settings.Save();
                }

                if (this.cbExportLogsFrom.Checked && this.dtpLogFrom.Value > DateTime.Today)
                {
                    MessageBox.Show("Selected export date must be less than today.",
                                            Brarira.Framework.CE.Program.Title,
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Warning,
                                            MessageBoxDefaultButton.Button1);

                    return;
                }

                this.DialogResult = DialogResult.OK;
                this.Close();
            });
        // 
        // cbExportWaypoints
        // 
        this.cbExportWaypoints.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
        this.cbExportWaypoints.Location = new System.Drawing.Point(4, 46);
        this.cbExportWaypoints.Name = "cbExportWaypoints";
        this.cbExportWaypoints.Size = new System.Drawing.Size(120, 20);
        this.cbExportWaypoints.TabIndex = 1;
        this.cbExportWaypoints.Text = "Export Waypoints";
        this.cbExportWaypoints.CheckStateChanged += new System.EventHandler(this.cbExportWaypoints_CheckStateChanged);
        // 
        // cbExportLogs
        // 
        this.cbExportLogs.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
        this.cbExportLogs.Location = new System.Drawing.Point(4, 66);
        this.cbExportLogs.Name = "cbExportLogs";
        this.cbExportLogs.Size = new System.Drawing.Size(166, 20);
        this.cbExportLogs.TabIndex = 3;
        this.cbExportLogs.Text = "Export Report Logs";
        // 
        // cbExportTrack
        // 
        this.cbExportTrack.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
        this.cbExportTrack.Location = new System.Drawing.Point(4, 86);
        this.cbExportTrack.Name = "cbExportTrack";
        this.cbExportTrack.Size = new System.Drawing.Size(120, 20);
        this.cbExportTrack.TabIndex = 4;
        this.cbExportTrack.Text = "Export Track";
        // 
        // cbExportRoute
        // 
        this.cbExportRoute.Checked = true;
        this.cbExportRoute.CheckState = System.Windows.Forms.CheckState.Checked;
        this.cbExportRoute.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
        this.cbExportRoute.Location = new System.Drawing.Point(4, 26);
        this.cbExportRoute.Name = "cbExportRoute";
        this.cbExportRoute.Size = new System.Drawing.Size(166, 20);
        this.cbExportRoute.TabIndex = 0;
        this.cbExportRoute.Text = "Export Route";
        // 
        // dtpLogFrom
        // 
        this.dtpLogFrom.CalendarFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
        this.dtpLogFrom.Enabled = false;
        this.dtpLogFrom.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
        this.dtpLogFrom.Format = System.Windows.Forms.DateTimePickerFormat.Short;
        this.dtpLogFrom.Location = new System.Drawing.Point(30, 148);
        this.dtpLogFrom.MinDate = new System.DateTime(2000, 1, 1, 0, 0, 0, 0);
        this.dtpLogFrom.Name = "dtpLogFrom";
        this.dtpLogFrom.Size = new System.Drawing.Size(80, 20);
        this.dtpLogFrom.TabIndex = 8;
        // 
        // cbExportLogsFrom
        // 
        this.cbExportLogsFrom.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
        this.cbExportLogsFrom.Location = new System.Drawing.Point(4, 128);
        this.cbExportLogsFrom.Name = "cbExportLogsFrom";
        this.cbExportLogsFrom.Size = new System.Drawing.Size(200, 20);
        this.cbExportLogsFrom.TabIndex = 7;
        this.cbExportLogsFrom.Text = "Select Logs form";
        this.cbExportLogsFrom.CheckStateChanged += new System.EventHandler(this.cbExportLogsFrom_CheckStateChanged);
        // 
        // tbMaxLogs
        // 
        this.tbMaxLogs.Caption = "Max";
        this.tbMaxLogs.CharacterCasing = Brarira.Windows.Forms.CharacterCasing.Lower;
        this.tbMaxLogs.DecimalPlaces = 0;
        this.tbMaxLogs.Enabled = false;
        this.tbMaxLogs.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
        this.tbMaxLogs.IsMandatory = false;
        this.tbMaxLogs.Location = new System.Drawing.Point(171, 46);
        this.tbMaxLogs.MaxLength = 10;
        this.tbMaxLogs.MaxNumericValue = 9999;
        this.tbMaxLogs.MinNumericValue = 1;
        this.tbMaxLogs.Name = "tbMaxLogs";
        this.tbMaxLogs.NumericValue = 0;
        this.tbMaxLogs.Size = new System.Drawing.Size(53, 19);
        this.tbMaxLogs.Style = Brarira.Windows.Forms.TextBoxStyle.Numeric;
        this.tbMaxLogs.TabIndex = 2;
        this.tbMaxLogs.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        // 
        // lbMax
        // 
        this.lbMax.BackColor = System.Drawing.Color.White;
        this.lbMax.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
        this.lbMax.Location = new System.Drawing.Point(115, 50);
        this.lbMax.Name = "lbMax";
        this.lbMax.Size = new System.Drawing.Size(52, 16);
        this.lbMax.Text = "Max:";
        this.lbMax.TextAlign = System.Drawing.ContentAlignment.TopRight;
        // 
        // cbExportLandmarks
        // 
        this.cbExportLandmarks.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
        this.cbExportLandmarks.Location = new System.Drawing.Point(4, 106);
        this.cbExportLandmarks.Name = "cbExportLandmarks";
        this.cbExportLandmarks.Size = new System.Drawing.Size(120, 20);
        this.cbExportLandmarks.TabIndex = 6;
        this.cbExportLandmarks.Text = "Export Landmarks";
        // 
        // cbExportImages
        // 
        this.cbExportImages.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
        this.cbExportImages.Location = new System.Drawing.Point(124, 86);
        this.cbExportImages.Name = "cbExportImages";
        this.cbExportImages.Size = new System.Drawing.Size(100, 20);
        this.cbExportImages.TabIndex = 5;
        this.cbExportImages.Text = "Export Landmark Images";
        // 
        // LogFilterDialog
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.ClientSize = new System.Drawing.Size(232, 202);
        this.Controls.Add(this.cbExportImages);
        this.Controls.Add(this.cbExportLandmarks);
        this.Controls.Add(this.tbMaxLogs);
        this.Controls.Add(this.lbMax);
        this.Controls.Add(this.cbExportLogsFrom);
        this.Controls.Add(this.dtpLogFrom);
        this.Controls.Add(this.cbExportRoute);
        this.Controls.Add(this.cbExportTrack);
        this.Controls.Add(this.cbExportLogs);
        this.Controls.Add(this.cbExportWaypoints);
        this.Controls.Add(this.bnExport);
        this.Controls.Add(this.bnCancel);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
        this.Name = "exportForm";
        this.Text = "Export";
        this.Load += new System.EventHandler((object sender, System.EventArgs e) =>
            {
                this.cbExportRoute.Focus();
                Cursor.Current = Cursors.Default;
            });
        this.Closing += new System.ComponentModel.CancelEventHandler((object sender, System.ComponentModel.CancelEventArgs e) =>
            {
                this.inputPanel.Enabled = false;
            });
        this.Controls.SetChildIndex(this.bnCancel, 0);
        this.Controls.SetChildIndex(this.bnExport, 0);
        this.Controls.SetChildIndex(this.cbExportWaypoints, 0);
        this.Controls.SetChildIndex(this.cbExportLogs, 0);
        this.Controls.SetChildIndex(this.cbExportTrack, 0);
        this.Controls.SetChildIndex(this.cbExportRoute, 0);
        this.Controls.SetChildIndex(this.dtpLogFrom, 0);
        this.Controls.SetChildIndex(this.cbExportLogsFrom, 0);
        this.Controls.SetChildIndex(this.lbMax, 0);
        this.Controls.SetChildIndex(this.tbMaxLogs, 0);
        this.Controls.SetChildIndex(this.cbExportLandmarks, 0);
        this.Controls.SetChildIndex(this.cbExportImages, 0);
        this.ResumeLayout(false);
    }

    #endregion
}
