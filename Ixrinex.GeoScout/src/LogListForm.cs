/*
 * Shows the logs waiting for upload in a Windows CE dialog, one checkable row per cache log or
 * travel bug log, with that log object kept in the row's Tag. Loading the form calls LoadList,
 * which fills and date-sorts the list and checks every row. Selecting a row shows its notes, and
 * View log opens an editor and then rebuilds the list. Upload either sends each checked log or
 * appends checked cache logs to a field-note text file; failures go to a separate error file that
 * the final summary offers to open. Column widths are read from Settings in the constructor and
 * written back in Dispose.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using System.ComponentModel;
using Brarira.Framework;
using Brarira.Framework.CE;
using Brarira.Framework.Forms;
using Ixrinex.GeoScout;
using GeoScoutLib = Ixrinex.GeoScout;
using Microsoft.WindowsCE.Forms;
using Exception = System.Exception;

public sealed class LogListForm : Form
{
  private Container components = null;
  private MainMenu manLogUpload;
  private Panel panel1;
  private Panel panel2;
  private Panel panel3;
  private InputPanel inputPanel1;
  private Button butViewLog;
  private Button butUpload;
  /// <summary>
  /// Every row's Tag holds a CacheLog or a TravelBugLog, and the selection, view and upload
  /// handlers choose what to do by testing that type.
  /// </summary>
  private Brarira.Windows.Forms.ListView lstvLogs;
  private Splitter splitter3;
  private Brarira.Windows.Forms.TextBox textLog;
  private Button butSelColor;
  private CheckBox chkFieldNotes;

  public LogListForm()
  {
    InitializeComponent();

    // This must follow InitializeComponent, because that is where lstvLogs is created.
    lstvLogs.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);

    // Column 0 sorts as DateTime, and LoadList sorts on column 0 after filling, so the rows end up
    // in date order.
    lstvLogs.Columns.Add(new Brarira.Windows.Forms.ColumnHeader("Date", 80, HorizontalAlignment.Center));
    ((Brarira.Windows.Forms.ColumnHeader)lstvLogs.Columns[0]).SortMode = Brarira.Windows.Forms.ListView.SortMode.DateTime;
    lstvLogs.Columns.Add(new Brarira.Windows.Forms.ColumnHeader("Name", 80, HorizontalAlignment.Left));
    lstvLogs.Columns.Add(new Brarira.Windows.Forms.ColumnHeader("Code", 80, HorizontalAlignment.Left));
    lstvLogs.Columns.Add(new Brarira.Windows.Forms.ColumnHeader("Type", 50, HorizontalAlignment.Left));
    // Saved widths are applied only after all four columns exist.
    lstvLogs.ColumnWidths = Ixrinex.GeoScout.Settings.CacheLogListColumnWidths;

    lstvLogs.LargeImageList = ApplicationHost.GetImageList();
    lstvLogs.SmallImageList = ApplicationHost.GetImageList();
  }

  protected override void Dispose(bool disposing)
  {
    try
    {
      // This is wrapped in a catch-all so that a failure while saving widths cannot stop the
      // disposal below.
      Ixrinex.GeoScout.Settings.CacheLogListColumnWidths = lstvLogs.ColumnWidths;
    }
    catch { }

    if (disposing)
    {
      if (components != null)
      {
        components.Dispose();
      }
    }
    base.Dispose(disposing);
  }

  private void InitializeComponent()
  {
    this.components = new System.ComponentModel.Container();
    this.manLogUpload = new System.Windows.Forms.MainMenu();
    this.panel1 = new System.Windows.Forms.Panel();
    this.splitter3 = new System.Windows.Forms.Splitter();
    this.textLog = new Brarira.Windows.Forms.TextBox();
    this.panel2 = new System.Windows.Forms.Panel();
    this.chkFieldNotes = new System.Windows.Forms.CheckBox();
    this.butViewLog = new System.Windows.Forms.Button();
    this.butUpload = new System.Windows.Forms.Button();
    this.butSelColor = new System.Windows.Forms.Button();
    this.lstvLogs = new Brarira.Windows.Forms.ListView();
    this.panel3 = new System.Windows.Forms.Panel();
    this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel(this.components);
    this.panel1.SuspendLayout();
    this.panel2.SuspendLayout();
    this.SuspendLayout();
    // 
    // panel1
    // 
    this.panel1.Controls.Add(this.splitter3);
    this.panel1.Controls.Add(this.textLog);
    this.panel1.Controls.Add(this.panel2);
    this.panel1.Controls.Add(this.lstvLogs);
    this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
    this.panel1.Location = new System.Drawing.Point(0, 0);
    this.panel1.Name = "panel1";
    this.panel1.Size = new System.Drawing.Size(240, 188);
    // 
    // splitter3
    // 
    this.splitter3.Dock = System.Windows.Forms.DockStyle.Top;
    this.splitter3.Location = new System.Drawing.Point(0, 91);
    this.splitter3.Name = "splitter3";
    this.splitter3.Size = new System.Drawing.Size(240, 3);
    // 
    // textLog
    // 
    this.textLog.BackColor = System.Drawing.Color.White;
    this.textLog.Caption = "";
    this.textLog.CharacterCasing = Brarira.Windows.Forms.CharacterCasing.Normal;
    this.textLog.DecimalPlaces = 0;
    this.textLog.Dock = System.Windows.Forms.DockStyle.Fill;
    this.textLog.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
    this.textLog.IsMandatory = false;
    this.textLog.Location = new System.Drawing.Point(0, 94);
    this.textLog.MaxNumericValue = 999999999;
    this.textLog.MinNumericValue = -999999999;
    this.textLog.Multiline = true;
    this.textLog.Name = "textLog";
    this.textLog.NumericValue = 0;
    this.textLog.ReadOnly = true;
    this.textLog.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
    this.textLog.Size = new System.Drawing.Size(240, 48);
    this.textLog.Style = Brarira.Windows.Forms.TextBoxStyle.Text;
    this.textLog.TabIndex = 1;
    // 
    // panel2
    // 
    this.panel2.Controls.Add(this.chkFieldNotes);
    this.panel2.Controls.Add(this.butViewLog);
    this.panel2.Controls.Add(this.butUpload);
    this.panel2.Controls.Add(this.butSelColor);
    this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
    this.panel2.Location = new System.Drawing.Point(0, 142);
    this.panel2.Name = "panel2";
    this.panel2.Size = new System.Drawing.Size(240, 46);
    // 
    // chkFieldNotes
    // 
    this.chkFieldNotes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
    this.chkFieldNotes.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
    this.chkFieldNotes.Location = new System.Drawing.Point(13, 2);
    this.chkFieldNotes.Name = "chkFieldNotes";
    this.chkFieldNotes.Size = new System.Drawing.Size(220, 20);
    this.chkFieldNotes.TabIndex = 1;
    this.chkFieldNotes.Text = "Create field notes only";
    // 
    // butViewLog
    // 
    this.butViewLog.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
    this.butViewLog.Enabled = false;
    this.butViewLog.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
    this.butViewLog.Location = new System.Drawing.Point(15, 23);
    this.butViewLog.Name = "butViewLog";
    this.butViewLog.Size = new System.Drawing.Size(70, 20);
    this.butViewLog.TabIndex = 2;
    this.butViewLog.Text = "View log";
    this.butViewLog.Click += new System.EventHandler(this.butViewLog_Click);
    // 
    // butUpload
    // 
    this.butUpload.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
    this.butUpload.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
    this.butUpload.Location = new System.Drawing.Point(91, 23);
    this.butUpload.Name = "butUpload";
    this.butUpload.Size = new System.Drawing.Size(70, 20);
    this.butUpload.TabIndex = 3;
    this.butUpload.Text = "Upload";
    this.butUpload.Click += new System.EventHandler(this.MenuUpload_Click);
    // 
    // butSelColor
    // 
    this.butSelColor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
    this.butSelColor.DialogResult = System.Windows.Forms.DialogResult.Cancel;
    this.butSelColor.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
    this.butSelColor.Location = new System.Drawing.Point(167, 23);
    this.butSelColor.Name = "butSelColor";
    this.butSelColor.Size = new System.Drawing.Size(70, 20);
    this.butSelColor.TabIndex = 4;
    this.butSelColor.Text = "Close";
    // 
    // lstvLogs
    // 
    this.lstvLogs.CheckBoxes = true;
    this.lstvLogs.Dock = System.Windows.Forms.DockStyle.Top;
    this.lstvLogs.FullRowSelect = true;
    this.lstvLogs.Location = new System.Drawing.Point(0, 0);
    this.lstvLogs.Name = "lstvLogs";
    this.lstvLogs.Size = new System.Drawing.Size(240, 188);
    this.lstvLogs.TabIndex = 0;
    this.lstvLogs.View = System.Windows.Forms.View.Details;
    this.lstvLogs.SelectedIndexChanged += new System.EventHandler(this.lstvLogs_SelectedIndexChanged);
    // 
    // panel3
    // 
    this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
    this.panel3.Location = new System.Drawing.Point(0, 188);
    this.panel3.Name = "panel3";
    this.panel3.Size = new System.Drawing.Size(240, 80);
    this.panel3.Visible = false;
    // 
    // inputPanel1
    // 
    this.inputPanel1.EnabledChanged += new System.EventHandler(this.inputPanel1_EnabledChanged);
    // 
    // LogUpload
    // 
    this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
    this.BackColor = System.Drawing.Color.White;
    this.ClientSize = new System.Drawing.Size(240, 268);
    this.ControlBox = false;
    this.Controls.Add(this.panel1);
    this.Controls.Add(this.panel3);
    this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
    this.Menu = this.manLogUpload;
    this.Name = "LogUpload";
    this.Text = "Upload";
    this.Load += new System.EventHandler(this.LogUpload_Load);
    this.Closing += new System.ComponentModel.CancelEventHandler(this.LogUpload_Closing);
    this.panel1.ResumeLayout(false);
    this.panel2.ResumeLayout(false);
    this.ResumeLayout(false);
  }

  /// <summary>
  /// Gives callers the form's soft input panel.
  /// </summary>
  public InputPanel GetInputPanel()
  {
    return inputPanel1;
  }

  private void LogUpload_Closing(object sender, CancelEventArgs e)
  {
    // Turning the input panel off also raises EnabledChanged, which hides panel3 again.
    inputPanel1.Enabled = false;
  }

  private void inputPanel1_EnabledChanged(object sender, EventArgs e)
  {
    try
    {
      // panel3 takes the keyboard's visibility and bounds so that the bottom-docked panel reserves
      // the keyboard's space, and the list is then set to 60% of panel1's height (a client height
      // of 188 gives 112). Any layout exception is swallowed.
      panel3.Visible = inputPanel1.Enabled;
      panel3.Bounds = inputPanel1.Bounds;
      lstvLogs.Height = (int)(panel1.ClientRectangle.Height * 0.6);
    }
    catch { }
  }

  private void lstvLogs_SelectedIndexChanged(object sender, EventArgs e)
  {
    // View log works only on a selection, and butViewLog_Click depends on this by reading
    // SelectedIndices[0] without checking.
    butViewLog.Enabled = lstvLogs.SelectedIndices.Count > 0;
    if (lstvLogs.SelectedIndices.Count == 0)
    {
      textLog.Text = string.Empty;
      return;
    }

    // Only the first selected row is used.
    ListViewItem li = lstvLogs.Items[lstvLogs.SelectedIndices[0]];
    if (li.Tag is CacheLog)
    {
      CacheLog log = (CacheLog)li.Tag;
      textLog.Text = log.Notes;
    }

    if (li.Tag is TravelBugLog)
    {
      TravelBugLog log = (TravelBugLog)li.Tag;
      textLog.Text = log.Notes;
    }
  }

  private void butViewLog_Click(object sender, EventArgs e)
  {
    ListViewItem li = lstvLogs.Items[lstvLogs.SelectedIndices[0]];
    // The using block disposes the editor on every return path.
    using (LogEditorForm dlg = new LogEditorForm())
    {
      if (li.Tag is CacheLog)
      {
        CacheLog log = (CacheLog)li.Tag;
        // Cancel leaves the list as it is; any other result falls through to LoadList.
        if (dlg.EditCacheLog(log) == DialogResult.Cancel)
          return;
      }

      if (li.Tag is TravelBugLog)
      {
        TravelBugLog log = (TravelBugLog)li.Tag;
        if (dlg.EditTravelBugLog(log) == DialogResult.Cancel)
          return;
      }
    }

    // The list is rebuilt from the stores, so changes made in the editor appear and all rows are
    // checked again.
    LoadList();
  }

  private void LoadList()
  {
    lstvLogs.BeginUpdate();
    lstvLogs.Items.Clear();
    // Sorting is cleared while rows are added, then set back to column 0 and applied after
    // EndUpdate.
    lstvLogs.SortIndex = -1;

    List<CacheLog> logs = CacheLog.GetCacheLogs(-1, true);
    // Each kind is pre-sorted by its comparer, but the final column-0 sort mixes cache and travel
    // bug rows together.
    logs.Sort(new CacheLogComparer());
    foreach (CacheLog log in logs)
    {
      ListViewItem li = new ListViewItem(log.Date.ToShortDateString() + " " + log.Date.ToShortTimeString());
      li.SubItems.Add(log.Cache.Name);
      li.SubItems.Add(log.Cache.Code);
      li.SubItems.Add(log.Type.ToString());
      li.Tag = log;
      li.ImageIndex = log.ImageIndex;
      // For upload select all items
      li.Checked = true;
      lstvLogs.Items.Add(li);
    }

    List<TravelBugLog> tbLogs = TravelBugLog.GetTravelBugLogs(-1, true);

    tbLogs.Sort(new TravelBugLogComparer());
    foreach (TravelBugLog tbLog in tbLogs)
    {
      ListViewItem li = new ListViewItem(tbLog.Date.ToShortDateString() + " " + tbLog.Date.ToShortTimeString());
      li.SubItems.Add(tbLog.TravelBug.Name);
      // A travel bug with a null or empty Code shows its TrackerId in the Code column instead.
      if (string.IsNullOrEmpty(tbLog.TravelBug.Code))
        li.SubItems.Add(tbLog.TravelBug.TrackerId);
      else
        li.SubItems.Add(tbLog.TravelBug.Code);

      li.SubItems.Add(tbLog.Type.ToString());
      li.Tag = tbLog;
      li.ImageIndex = tbLog.ImageIndex;
      // For upload select all items
      li.Checked = true;
      lstvLogs.Items.Add(li);
    }

    lstvLogs.EndUpdate();
    lstvLogs.SortIndex = 0;
    lstvLogs.Sort();
    Cursor.Current = Cursors.Default;
  }

  private void LogUpload_Load(object sender, EventArgs e)
  {
    LoadList();
    // With no pending logs, the user is told so and the dialog closes at once with Cancel.
    if (lstvLogs.Items.Count == 0)
    {
      MessageBox.Show("No logs awaiting upload.", Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Information);
      this.DialogResult = DialogResult.Cancel;
      this.Close();
      return;
    }
  }

  /// <summary>
  /// A first pass counts the checked rows into itemCount, which later serves as the progress total.
  /// In field-note mode the first checked travel bug row asks for confirmation: Cancel aborts, and
  /// OK unchecks that one row and stops asking. That row has already been counted by then.
  /// </summary>
  private void MenuUpload_Click(object sender, EventArgs e)
  {
    {
      int itemCount = 0;
      {
        bool ask = true;

        foreach (ListViewItem li in lstvLogs.Items)
        {
          if (li.Checked)
          {
            itemCount += 1;

            if (chkFieldNotes.Checked)
            {
              if (li.Tag is TravelBugLog)
              {
                if (ask == true)
                {
                  if (MessageBox.Show("This will convert all visible logs to field notes.\n\nContinue?", Brarira.Framework.CE.Program.Title, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Cancel)
                  {
                    return;
                  }
                  else
                  {
                    li.Checked = false;
                    ask = false;
                  }
                }
              }
            }
          }
        }

        if (itemCount == 0)
        {
          MessageBox.Show("Please check the logs you wish to upload", Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
          return;
        }
      }

      Progress progress = new Progress();
      progress.Show("Preparing upload...", false);
      // The FieldNotes folder under the program location holds both the field-note file and the
      // error file, and it is created if it is missing.
      string FieldNoteFile = Path.Combine(Brarira.Framework.Program.Location, "FieldNotes");
      if (Directory.Exists(FieldNoteFile) == false)
        Directory.CreateDirectory(FieldNoteFile);
      // A fresh GUID name is used on each click, so this file exists later only if a failure in
      // this run wrote to it.
      string FieldNoteErrFile = Path.Combine(FieldNoteFile, Guid.NewGuid().ToString() + ".txt");
      string FieldNoteDir = FieldNoteFile;
      // The name is the local time to the minute, so two uploads in the same minute append to the
      // same file.
      string FieldNoteFileName = Path.Combine(FieldNoteDir, DateTime.Now.ToString("yyyyMMdd-HHmm") + ".txt");
      // Collects the cache logs written as field notes so they can be marked once the loop has
      // ended.
      List<CacheLog> logs = new List<CacheLog>();
      int successful = 0, unsuccessful = 0;
      try
      {
        foreach (ListViewItem li in lstvLogs.Items)
        {
          if (li.Checked)
          {
            if (li.Tag is CacheLog)
            {
              CacheLog log = (CacheLog)li.Tag;
              try
              {
                progress.Increment("Cache " + log.Cache.Code, itemCount, Brarira.Framework.ProgressBar.Primary);
                if (chkFieldNotes.Checked)
                {
                  // The file is opened in append mode and closed again for each log. Each line is
                  // the cache code, the UTC time as yyyy-MM-dd HH:mm, the FieldNoteType, and the
                  // notes in double quotes.
                  FileStream FieldNoteFileObj = new FileStream(FieldNoteFileName, FileMode.Append, FileAccess.Write);
                  StreamWriter FieldNoteFileWriter = new StreamWriter(FieldNoteFileObj, System.Text.Encoding.Unicode);
                  FieldNoteFileWriter.WriteLine(
                                      log.Cache.Code + "," +
                                      log.Date.ToUniversalTime().ToString("yyyy-MM-dd HH:mm") + "," +
                                      log.FieldNoteType + "," +
                                      "\"" +
                                      log.Notes +
                                      "\""
                                      );
                  FieldNoteFileWriter.Close();
                  FieldNoteFileObj.Close();
                  logs.Add(log);
                }
                else
                {
                  log.Send();
                }
                successful += 1;
              }
              catch (Exception ex)
              {
                // Any exception counts as one failure and adds a line to the error file, and the
                // loop goes on to the next row.
                unsuccessful += 1;
                StreamWriter writer = File.AppendText(FieldNoteErrFile);
                writer.WriteLine("Failed to upload the log to cache " + log.Cache.Code + " because " + ex.Message + ".");
                writer.Close();
              }
            }

            if (li.Tag is TravelBugLog)
            {
              TravelBugLog log = (TravelBugLog)li.Tag;
              // In field-note mode, travel bug logs are skipped and counted as neither successful
              // nor failed.
              if (chkFieldNotes.Checked == false)
              {
                try
                {
                  progress.Increment("Cache " + log.TravelBug.TrackerId, itemCount, Brarira.Framework.ProgressBar.Primary);
                  log.Send();
                  successful += 1;
                }
                catch (Exception ex)
                {
                  unsuccessful += 1;
                  StreamWriter writer = File.AppendText(FieldNoteErrFile);
                  writer.WriteLine("Failed to upload the log to travebug " + log.TravelBug + " because " + ex.Message + ".");
                  writer.Close();
                }
              }
            }
          }
        }
      }
      finally
      {
        // This runs even if an exception escapes the loop, for example one raised while writing
        // the error file.
        progress.Stop();
        progress.Dispose();
        progress = null;
      }

      string show = string.Empty;
      string FieldNoteString = "normal";
      if (chkFieldNotes.Checked)
      {
        foreach (CacheLog log in logs)
        {
          // Each cache log written as a field note is saved with SendRequired cleared.
          log.SendRequired = false;
          log.Save();
        }
        show = "Field note file named \"" + FieldNoteFileName + "\" has been generated.\n\n";
        FieldNoteString = "field note";
      }

      // For example, 3 successes and 1 failure in normal mode give "3 out of 4 normal log(s) have
      // been uploaded."
      show += successful + " out of " + (successful + unsuccessful) + " " + FieldNoteString + " log(s) have been uploaded.";

      if (File.Exists(FieldNoteErrFile))
      {
        if (MessageBox.Show(show + "\n\nDo you wish to see which ones have failed?", Brarira.Framework.CE.Program.Title, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
        {
          // Answering Yes starts the error .txt file's path as a process.
          Process proc = new Process();
          proc.StartInfo = new ProcessStartInfo(FieldNoteErrFile,
              string.Empty);
          proc.Start();
        }
      }
      else
        MessageBox.Show(show, Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Information);

      // The dialog closes with OK whatever the failure count.
      this.DialogResult = DialogResult.OK;
      this.Close();
    }
  }
}
