/*
 * Lets the user pick GPX and/or OV2 export and a target folder for each, prefilled from Settings
 * and written back only after validation. The constructor builds the controls, then loads the
 * saved folders. Ticking a format enables its folder box and browse button. The OK handler
 * validates and saves the folders, and callers read the choices through the getters after the
 * dialog closes with OK.
 */
using System;
using Brarira.Framework.Forms;
using Ixrinex.GeoScout;

public sealed partial class ExportOptionsDialog : Dialog
{
    public ExportOptionsDialog()
    {
        InitializeComponent();

        // Runs after InitializeComponent because the text boxes exist only after it; they stay
        // disabled until the matching checkbox is ticked.
        this.gTextBoxGpxFolder.Text = Ixrinex.GeoScout.Settings.ExportGpxFolder;
        this.gTextBoxOv2Folder.Text = Ixrinex.GeoScout.Settings.ExportOv2Folder;
    }

    public bool IsGpxExportChecked()
    {
        return this.cbExportGpx.Checked;
    }

    public bool IsWaypointsChecked()
    {
        // The "+ GPX" box is enabled only while GPX export is checked, but a disabled box keeps
        // its checked state, so this can return true with GPX export off.
        return this.cbCloneGpx.Checked;
    }
    public string GetGpxFolder()
    {
        return this.gTextBoxGpxFolder.Text;
    }

    public bool IsOv2ExportChecked()
    {
        return this.cbExportOv2.Checked;
    }

    public string GetOv2Folder()
    {
        return this.gTextBoxOv2Folder.Text;
    }

    #region Event Handlers

    private void Export_Form_Load(object sender, EventArgs e)
    {
        this.cbExportGpx.Focus();
    }

    private void gButtonOK_Click(object sender, EventArgs e)
    {
        // At least one format must be chosen; returning leaves the dialog open.
        if (this.cbExportGpx.Checked == false && this.cbExportOv2.Checked == false)
        {
            System.Windows.Forms.MessageBox.Show(Language.GetString("Messages.ChooseTypeOfExportMessage"),
                Brarira.Framework.CE.Program.Title, System.Windows.Forms.MessageBoxButtons.OK,
                System.Windows.Forms.MessageBoxIcon.Exclamation, System.Windows.Forms.MessageBoxDefaultButton.Button1);
            return;
        }

        // Only selected formats are validated. For example, GPX checked with an existing folder
        // and OV2 unchecked with an empty box passes.
        if (this.cbExportGpx.Checked == true
            && System.IO.Directory.Exists(this.gTextBoxGpxFolder.Text) == false)
        {
            this.gTextBoxGpxFolder.Focus();
            System.Windows.Forms.MessageBox.Show(string.Format
                (Language.GetString("Messages.ChooseSaveFolderMessage"), Language.GetString("Text.Gpx")),
                Brarira.Framework.CE.Program.Title, System.Windows.Forms.MessageBoxButtons.OK,
                System.Windows.Forms.MessageBoxIcon.Exclamation, System.Windows.Forms.MessageBoxDefaultButton.Button1);
            return;
        }

        if (this.cbExportOv2.Checked == true
            && System.IO.Directory.Exists(this.gTextBoxOv2Folder.Text) == false)
        {
            this.gTextBoxOv2Folder.Focus();
            System.Windows.Forms.MessageBox.Show(string.Format
                (Language.GetString("Messages.ChooseSaveFolderMessage"), Language.GetString("Text.Ov2")),
                Brarira.Framework.CE.Program.Title, System.Windows.Forms.MessageBoxButtons.OK,
                System.Windows.Forms.MessageBoxIcon.Exclamation, System.Windows.Forms.MessageBoxDefaultButton.Button1);
            return;
        }

        // Both folders are stored even when a format is unchecked, so its box text is persisted
        // unvalidated.
        Ixrinex.GeoScout.Settings.ExportGpxFolder = this.gTextBoxGpxFolder.Text;
        Ixrinex.GeoScout.Settings.ExportOv2Folder = this.gTextBoxOv2Folder.Text;

        Ixrinex.GeoScout.Settings.Save();

        // DialogResult OK marks a validated exit for the caller.
        this.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.Close();
    }

    /// <summary>
    /// Mirrors the GPX checkbox handler for the OV2 controls.
    /// </summary>
    private void cbOv2_CheckStateChanged(object sender, EventArgs e)
    {
        this.gTextBoxOv2Folder.Enabled = this.cbExportOv2.Checked;
        this.gbuttonBrowseOv2Folder.Enabled = this.cbExportOv2.Checked;
    }

    private void gButtonBrowseOv2Folder_Click(object sender, EventArgs e)
    {
        using (Brarira.Windows.Forms.FolderBrowserDialog folderBrowserDialog = 
            new Brarira.Windows.Forms.FolderBrowserDialog())
        {
            folderBrowserDialog.SelectedPath = this.gTextBoxOv2Folder.Text;

            // Any result other than Cancel counts as a choice.
            if (folderBrowserDialog.ShowDialog() != System.Windows.Forms.DialogResult.Cancel)
            {
                this.gTextBoxOv2Folder.Text = folderBrowserDialog.SelectedPath;
            }
        }
    }
    #endregion
}
