partial class ExportOptionsDialog
{
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose( bool disposing )
    {
        if( disposing && ( this.components != null ) )
        {
            this.components.Dispose();
        }
        base.Dispose( disposing );
    }

    #region Windows Form Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.buttonOK = new System.Windows.Forms.Button();
        this.buttonCancel = new System.Windows.Forms.Button();
        this.inputPanel = new Microsoft.WindowsCE.Forms.InputPanel(this.components);
        this.cbExportOv2 = new System.Windows.Forms.CheckBox();
        this.cbExportGpx = new System.Windows.Forms.CheckBox();
        this.gbuttonBrowseGpxFolder = new System.Windows.Forms.Button();
        this.gTextBoxGpxFolder = new Brarira.Windows.Forms.TextBox();
        this.gLabelGpxFolder = new System.Windows.Forms.Label();
        this.gbuttonBrowseOv2Folder = new System.Windows.Forms.Button();
        this.gTextBoxOv2Folder = new Brarira.Windows.Forms.TextBox();
        this.gLabelOv2Folder = new System.Windows.Forms.Label();
        this.cbCloneGpx = new System.Windows.Forms.CheckBox();
        this.SuspendLayout();
        // 
        // buttonOK
        // 
        this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.buttonOK.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
        this.buttonOK.Location = new System.Drawing.Point(154, 130);
        this.buttonOK.Name = "buttonOK";
        this.buttonOK.Size = new System.Drawing.Size(70, 20);
        this.buttonOK.TabIndex = 7;
        this.buttonOK.Text = "Cancel";
        // 
        // buttonCancel
        // 
        this.buttonCancel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
        this.buttonCancel.Location = new System.Drawing.Point(78, 130);
        this.buttonCancel.Name = "buttonCancel";
        this.buttonCancel.Size = new System.Drawing.Size(70, 20);
        this.buttonCancel.TabIndex = 6;
        this.buttonCancel.Text = "OK";
        this.buttonCancel.Click += new System.EventHandler(this.gButtonOK_Click);
        // 
        // cbExportOv2
        // 
        this.cbExportOv2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
        this.cbExportOv2.Location = new System.Drawing.Point(4, 78);
        this.cbExportOv2.Name = "cbExportGpx";
        this.cbExportOv2.Size = new System.Drawing.Size(166, 20);
        this.cbExportOv2.TabIndex = 3;
        this.cbExportOv2.Text = "Export as OV2";
        this.cbExportOv2.CheckStateChanged += new System.EventHandler(this.cbOv2_CheckStateChanged);
        // 
        // cbExportGpx
        // 
        this.cbExportGpx.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
        this.cbExportGpx.Location = new System.Drawing.Point(4, 26);
        this.cbExportGpx.Name = "cbExportOv2";
        this.cbExportGpx.Size = new System.Drawing.Size(144, 20);
        this.cbExportGpx.TabIndex = 0;
        this.cbExportGpx.Text = "Export as GPX";
        this.cbExportGpx.CheckStateChanged += new System.EventHandler(
            (s,args) => 
            {
                this.gTextBoxGpxFolder.Enabled = this.cbExportGpx.Checked;
                this.gbuttonBrowseGpxFolder.Enabled = this.cbExportGpx.Checked;
                this.cbCloneGpx.Enabled = this.cbExportGpx.Checked;
            });
        // 
        // gbuttonBrowseGpxFolder
        // 
        this.gbuttonBrowseGpxFolder.Enabled = false;
        this.gbuttonBrowseGpxFolder.Location = new System.Drawing.Point(200, 50);
        this.gbuttonBrowseGpxFolder.Name = "gbuttonBrowseOv2Folder";
        this.gbuttonBrowseGpxFolder.Size = new System.Drawing.Size(20, 19);
        this.gbuttonBrowseGpxFolder.TabIndex = 2;
        this.gbuttonBrowseGpxFolder.Text = "...";
        this.gbuttonBrowseGpxFolder.Click += new System.EventHandler(
            (s, args) =>
            {
                using (Brarira.Windows.Forms.FolderBrowserDialog folderBrowserDialog =
                    new Brarira.Windows.Forms.FolderBrowserDialog())
                {
                    folderBrowserDialog.SelectedPath = this.gTextBoxGpxFolder.Text;

                    if (folderBrowserDialog.ShowDialog() != System.Windows.Forms.DialogResult.Cancel)
                    {
                        this.gTextBoxGpxFolder.Text = folderBrowserDialog.SelectedPath;
                    }
                }
            }
            );
        // 
        // gTextBoxGpxFolder
        // 
        this.gTextBoxGpxFolder.Caption = "";
        this.gTextBoxGpxFolder.CharacterCasing = Brarira.Windows.Forms.CharacterCasing.Lower;
        this.gTextBoxGpxFolder.DecimalPlaces = 0;
        this.gTextBoxGpxFolder.Enabled = false;
        this.gTextBoxGpxFolder.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
        this.gTextBoxGpxFolder.IsMandatory = true;
        this.gTextBoxGpxFolder.Location = new System.Drawing.Point(80, 50);
        this.gTextBoxGpxFolder.MaxNumericValue = 999999999;
        this.gTextBoxGpxFolder.MinNumericValue = -999999999;
        this.gTextBoxGpxFolder.Name = "gTextBoxGpxFolder";
        this.gTextBoxGpxFolder.NumericValue = 0;
        this.gTextBoxGpxFolder.Size = new System.Drawing.Size(120, 19);
        this.gTextBoxGpxFolder.Style = Brarira.Windows.Forms.TextBoxStyle.Text;
        this.gTextBoxGpxFolder.TabIndex = 1;
        // 
        // gLabelGpxFolder
        // 
        this.gLabelGpxFolder.BackColor = System.Drawing.Color.White;
        this.gLabelGpxFolder.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
        this.gLabelGpxFolder.Location = new System.Drawing.Point(4, 54);
        this.gLabelGpxFolder.Name = "gLabelGpxFolder";
        this.gLabelGpxFolder.Size = new System.Drawing.Size(72, 16);
        this.gLabelGpxFolder.Text = "GPX Folder";
        // 
        // gbuttonBrowseOv2Folder
        // 
        this.gbuttonBrowseOv2Folder.Enabled = false;
        this.gbuttonBrowseOv2Folder.Location = new System.Drawing.Point(200, 102);
        this.gbuttonBrowseOv2Folder.Name = "gbuttonBrowseGpxFolder";
        this.gbuttonBrowseOv2Folder.Size = new System.Drawing.Size(20, 19);
        this.gbuttonBrowseOv2Folder.TabIndex = 5;
        this.gbuttonBrowseOv2Folder.Text = "...";
        this.gbuttonBrowseOv2Folder.Click += new System.EventHandler(this.gButtonBrowseOv2Folder_Click);
        // 
        // gTextBoxOv2Folder
        // 
        this.gTextBoxOv2Folder.Caption = "";
        this.gTextBoxOv2Folder.CharacterCasing = Brarira.Windows.Forms.CharacterCasing.Lower;
        this.gTextBoxOv2Folder.DecimalPlaces = 0;
        this.gTextBoxOv2Folder.Enabled = false;
        this.gTextBoxOv2Folder.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
        this.gTextBoxOv2Folder.IsMandatory = true;
        this.gTextBoxOv2Folder.Location = new System.Drawing.Point(80, 102);
        this.gTextBoxOv2Folder.MaxNumericValue = 999999999;
        this.gTextBoxOv2Folder.MinNumericValue = -999999999;
        this.gTextBoxOv2Folder.Name = "gTextBoxOv2Folder";
        this.gTextBoxOv2Folder.NumericValue = 0;
        this.gTextBoxOv2Folder.Size = new System.Drawing.Size(120, 19);
        this.gTextBoxOv2Folder.Style = Brarira.Windows.Forms.TextBoxStyle.Text;
        this.gTextBoxOv2Folder.TabIndex = 4;
        // 
        // gLabelOv2Folder
        // 
        this.gLabelOv2Folder.BackColor = System.Drawing.Color.White;
        this.gLabelOv2Folder.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
        this.gLabelOv2Folder.Location = new System.Drawing.Point(4, 106);
        this.gLabelOv2Folder.Name = "gLabelOv2Folder";
        this.gLabelOv2Folder.Size = new System.Drawing.Size(72, 16);
        this.gLabelOv2Folder.Text = "OV2 Folder";
        // 
        // cbCloneGpx
        // 
        this.cbCloneGpx.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
        this.cbCloneGpx.Location = new System.Drawing.Point(142, 26);
        this.cbCloneGpx.Name = "cbCloneGpx";
        this.cbCloneGpx.Size = new System.Drawing.Size(80, 20);
        this.cbCloneGpx.TabIndex = 8;
        this.cbCloneGpx.Text = "+ GPX";
        // 
        // ExportOptionsDialog
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.ClientSize = new System.Drawing.Size(232, 160);
        this.Controls.Add(this.cbCloneGpx);
        this.Controls.Add(this.gbuttonBrowseOv2Folder);
        this.Controls.Add(this.gTextBoxOv2Folder);
        this.Controls.Add(this.gLabelOv2Folder);
        this.Controls.Add(this.gbuttonBrowseGpxFolder);
        this.Controls.Add(this.gTextBoxGpxFolder);
        this.Controls.Add(this.gLabelGpxFolder);
        this.Controls.Add(this.cbExportGpx);
        this.Controls.Add(this.cbExportOv2);
        this.Controls.Add(this.buttonOK);
        this.Controls.Add(this.buttonCancel);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
        this.Name = "Ov2Form";
        this.Text = "Export";
        this.Load += new System.EventHandler(this.Export_Form_Load);
        this.Closing += new System.ComponentModel.CancelEventHandler(
            (s, args) =>
            {
                this.inputPanel.Enabled = false;
            });
        this.Controls.SetChildIndex(this.buttonCancel, 0);
        this.Controls.SetChildIndex(this.buttonOK, 0);
        this.Controls.SetChildIndex(this.cbExportOv2, 0);
        this.Controls.SetChildIndex(this.cbExportGpx, 0);
        this.Controls.SetChildIndex(this.gLabelGpxFolder, 0);
        this.Controls.SetChildIndex(this.gTextBoxGpxFolder, 0);
        this.Controls.SetChildIndex(this.gbuttonBrowseGpxFolder, 0);
        this.Controls.SetChildIndex(this.gLabelOv2Folder, 0);
        this.Controls.SetChildIndex(this.gTextBoxOv2Folder, 0);
        this.Controls.SetChildIndex(this.gbuttonBrowseOv2Folder, 0);
        this.Controls.SetChildIndex(this.cbCloneGpx, 0);
        this.ResumeLayout(false);

    }

    #endregion

    private System.Windows.Forms.Button buttonOK;
    private System.Windows.Forms.Button buttonCancel;
    private Microsoft.WindowsCE.Forms.InputPanel inputPanel;
    private System.Windows.Forms.CheckBox cbExportGpx;
    private System.Windows.Forms.CheckBox cbExportOv2;
    private System.Windows.Forms.Button gbuttonBrowseOv2Folder;
    private Brarira.Windows.Forms.TextBox gTextBoxGpxFolder;
    private System.Windows.Forms.Label gLabelGpxFolder;
    private System.Windows.Forms.Button gbuttonBrowseGpxFolder;
    private Brarira.Windows.Forms.TextBox gTextBoxOv2Folder;
    private System.Windows.Forms.Label gLabelOv2Folder;
    private System.Windows.Forms.CheckBox cbCloneGpx;
}
