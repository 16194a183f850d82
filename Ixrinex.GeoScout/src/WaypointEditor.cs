/*
 * Shows a modal Windows CE dialog that edits one Waypoint in place. ShowForWaypoint stores the
 * waypoint and Locals copies its position, type, name and notes into the controls before the
 * dialog opens. Save validates the inputs, writes them back to that same object and calls Save,
 * confirming and retrying when a FinalWaypointException is raised. The notes context menu is
 * rebuilt on every popup; it routes notes text into puzzle latitude, longitude or lettered
 * variables, or opens a further editor on the waypoint. While the soft input panel is enabled, a
 * spacer panel docked at the bottom takes its bounds, so the filled panel shrinks and can scroll.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Brarira.Framework;
using Brarira.Windows.Forms;

using Microsoft.WindowsCE.Forms;

using Ixrinex.GeoScout;
using Program = Ixrinex.GeoScout.Program;

public sealed class WaypointEditor : System.Windows.Forms.Form
{
  private IContainer components;
  private System.Windows.Forms.MainMenu mainMenu;
  private System.Windows.Forms.Panel panel;
  /// <summary>
  /// Hidden spacer docked to the bottom, below the Fill panel; Sip_EnabledChanged sizes it to the
  /// input panel so no control stays covered.
  /// </summary>
  private System.Windows.Forms.Panel _inputPanel;
  private Microsoft.WindowsCE.Forms.InputPanel sip;

  private System.Windows.Forms.MenuItem menuItem;
  private System.Windows.Forms.MenuItem copyTextMenuItem;
  private System.Windows.Forms.MenuItem pasteTextMenuItem;

  private Brarira.Windows.Forms.ComboBox comboBox1;
  private System.Windows.Forms.Label label1;
  private Brarira.Windows.Forms.TextBox notesTextBox;
  private System.Windows.Forms.Label label4;
  private Brarira.Windows.Forms.TextBox nameTextBox;
  private System.Windows.Forms.Label label2;
  private Brarira.Windows.Forms.GroupBox groupBox4;
  private Brarira.Windows.Forms.ActionButton actionButton1;
  private Ixrinex.Gps.Controls.Position2 positionInput;
  private System.Windows.Forms.ContextMenu notesContextMenu;
  private System.Windows.Forms.Button btnCancel;
  private System.Windows.Forms.Button btnSave;
  /// <summary>
  /// Set only by ShowForWaypoint and read by Locals and every save or puzzle handler, so it must be
  /// assigned before the dialog is shown.
  /// </summary>
  private Waypoint _waypoint;

  public WaypointEditor()
  {
    InitializeComponent();

    actionButton1.PressedImage = Resources.Button_Blue32;
    actionButton1.HiLightImage = Resources.Button_Blue32;
    actionButton1.DisabledImage = Resources.Button_Gray32;
    actionButton1.EnabledImage = Resources.Button_Gray32;

    // Each item pairs the WaypointType value as an int with its display text; SelectedValue later
    // carries that int, and Enum.ToObject turns it back into the enum.
    comboBox1.Items.Add(new ComboItem((int)WaypointType.Final, Resources.Frm_Waypoint_CacheCombo));
    comboBox1.Items.Add(new ComboItem((int)WaypointType.Reference, Resources.Frm_Waypoint_ReferenceCombo));
    comboBox1.Items.Add(new ComboItem((int)WaypointType.Stage, Resources.Frm_Waypoint_ReferenceStageCombo));
    comboBox1.Items.Add(new ComboItem((int)WaypointType.Parking, Resources.Frm_Waypoint_ParkingCombo));
    comboBox1.Items.Add(new ComboItem((int)WaypointType.Question, Resources.Frm_Waypoint_PuzzleCombo));
    comboBox1.Items.Add(new ComboItem((int)WaypointType.User, Resources.Frm_Waypoint_UserCombo));
  }

  protected override void Dispose(bool disposing)
  {
    if (disposing &&
        (components != null))
    {
      components.Dispose();
    }
    base.Dispose(disposing);
  }

  private void InitializeComponent()
  {
          this.components = new System.ComponentModel.Container();
          this.mainMenu = new System.Windows.Forms.MainMenu();
          this.menuItem = new System.Windows.Forms.MenuItem();
          this.copyTextMenuItem = new System.Windows.Forms.MenuItem();
          this.pasteTextMenuItem = new System.Windows.Forms.MenuItem();
          this.panel = new System.Windows.Forms.Panel();
          this.btnCancel = new System.Windows.Forms.Button();
          this.btnSave = new System.Windows.Forms.Button();
          this.comboBox1 = new Brarira.Windows.Forms.ComboBox();
          this.label1 = new System.Windows.Forms.Label();
          this.notesTextBox = new Brarira.Windows.Forms.TextBox();
          this.label4 = new System.Windows.Forms.Label();
          this.nameTextBox = new Brarira.Windows.Forms.TextBox();
          this.label2 = new System.Windows.Forms.Label();
          this.groupBox4 = new Brarira.Windows.Forms.GroupBox();
          this.actionButton1 = new Brarira.Windows.Forms.ActionButton();
          this.positionInput = new Ixrinex.Gps.Controls.Position2();
          this._inputPanel = new System.Windows.Forms.Panel();
          this.notesContextMenu = new System.Windows.Forms.ContextMenu();
          this.sip = new Microsoft.WindowsCE.Forms.InputPanel(this.components);
          this.panel.SuspendLayout();
          this.groupBox4.SuspendLayout();
          this.SuspendLayout();
          // 
          // mainMenu
          // 
          this.mainMenu.MenuItems.Add(this.menuItem);
          // 
          // menuItem
          // 
          this.menuItem.MenuItems.Add(this.copyTextMenuItem);
          this.menuItem.MenuItems.Add(this.pasteTextMenuItem);
          this.menuItem.Text = "Menu";
          // 
          // copyTextMenuItem
          // 
          this.copyTextMenuItem.Text = "Copy Text";
          this.copyTextMenuItem.Click += new System.EventHandler(this.CopyTextMenuItem_Click);
          // 
          // pasteTextMenuItem
          // 
          this.pasteTextMenuItem.Text = "Paste Text";
          this.pasteTextMenuItem.Click += new System.EventHandler(this.PasteTextMenuItem_Click);
          // 
          // panel
          // 
          this.panel.AutoScroll = true;
          this.panel.Controls.Add(this.btnCancel);
          this.panel.Controls.Add(this.btnSave);
          this.panel.Controls.Add(this.comboBox1);
          this.panel.Controls.Add(this.label1);
          this.panel.Controls.Add(this.notesTextBox);
          this.panel.Controls.Add(this.label4);
          this.panel.Controls.Add(this.nameTextBox);
          this.panel.Controls.Add(this.label2);
          this.panel.Controls.Add(this.groupBox4);
          this.panel.Dock = System.Windows.Forms.DockStyle.Fill;
          this.panel.Location = new System.Drawing.Point(0, 0);
          this.panel.Name = "panel";
          this.panel.Size = new System.Drawing.Size(240, 220);
          // 
          // btnCancel
          // 
          this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
          this.btnCancel.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular);
          this.btnCancel.Location = new System.Drawing.Point(150, 190);
          this.btnCancel.Name = "btnCancel";
          this.btnCancel.Size = new System.Drawing.Size(70, 20);
          this.btnCancel.TabIndex = 14;
          this.btnCancel.Text = "Cancel";
          // 
          // btnSave
          // 
          this.btnSave.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular);
          this.btnSave.Location = new System.Drawing.Point(74, 190);
          this.btnSave.Name = "btnSave";
          this.btnSave.Size = new System.Drawing.Size(70, 20);
          this.btnSave.TabIndex = 13;
          this.btnSave.Text = "Save";
          this.btnSave.Click += new System.EventHandler(this.BtnSave_Click);
          // 
          // comboBox1
          // 
          this.comboBox1.Caption = "{0}";
          this.comboBox1.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular);
          this.comboBox1.IsMandatory = true;
          this.comboBox1.Location = new System.Drawing.Point(80, 72);
          this.comboBox1.Name = "comboBox1";
          this.comboBox1.ReadOnly = false;
          this.comboBox1.SelectedValue = -1;
          this.comboBox1.Size = new System.Drawing.Size(139, 20);
          this.comboBox1.TabIndex = 7;
          this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.ComboBox1_SelectedIndexChanged);
          // 
          // label1
          // 
          this.label1.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular);
          this.label1.Location = new System.Drawing.Point(4, 72);
          this.label1.Name = "label1";
          this.label1.Size = new System.Drawing.Size(72, 16);
          this.label1.Text = "Symbol";
          // 
          // notesTextBox
          // 
          this.notesTextBox.ContextMenu = this.notesContextMenu;
          this.notesTextBox.Caption = "Notes";
          this.notesTextBox.CharacterCasing = Brarira.Windows.Forms.CharacterCasing.Normal;
          this.notesTextBox.DecimalPlaces = 0;
          this.notesTextBox.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular);
          this.notesTextBox.IsMandatory = false;
          this.notesTextBox.Location = new System.Drawing.Point(4, 136);
          this.notesTextBox.MaxNumericValue = 999999999D;
          this.notesTextBox.MinNumericValue = -999999999D;
          this.notesTextBox.Multiline = true;
          this.notesTextBox.Name = "notesTextBox";
          this.notesTextBox.NumericValue = 0D;
          this.notesTextBox.MaxLength = 1000;
          this.notesTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
          this.notesTextBox.Size = new System.Drawing.Size(216, 48);
          this.notesTextBox.Style = Brarira.Windows.Forms.TextBoxStyle.Text;
          this.notesTextBox.TabIndex = 10;
          this.notesContextMenu.Popup += new System.EventHandler(this.NotesContextMenu_Popup);
          // 
          // label4
          // 
          this.label4.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular);
          this.label4.Location = new System.Drawing.Point(4, 120);
          this.label4.Name = "label4";
          this.label4.Size = new System.Drawing.Size(216, 16);
          this.label4.Text = "Notes / Coordinate Tokens";
          // 
          // nameTextBox
          // 
          this.nameTextBox.Caption = "Name";
          this.nameTextBox.CharacterCasing = Brarira.Windows.Forms.CharacterCasing.Normal;
          this.nameTextBox.DecimalPlaces = 0;
          this.nameTextBox.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular);
          this.nameTextBox.IsMandatory = true;
          this.nameTextBox.Location = new System.Drawing.Point(80, 96);
          this.nameTextBox.MaxNumericValue = 999999999D;
          this.nameTextBox.MinNumericValue = -999999999D;
          this.nameTextBox.Name = "nameTextBox";
          this.nameTextBox.NumericValue = 0D;
          this.nameTextBox.Size = new System.Drawing.Size(140, 19);
          this.nameTextBox.Style = Brarira.Windows.Forms.TextBoxStyle.Text;
          this.nameTextBox.TabIndex = 9;
          // 
          // label2
          // 
          this.label2.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular);
          this.label2.Location = new System.Drawing.Point(4, 96);
          this.label2.Name = "label2";
          this.label2.Size = new System.Drawing.Size(72, 16);
          this.label2.Text = "Name";
          // 
          // groupBox4
          // 
          this.groupBox4.Controls.Add(this.actionButton1);
          this.groupBox4.Controls.Add(this.positionInput);
          this.groupBox4.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular);
          this.groupBox4.Location = new System.Drawing.Point(4, 4);
          this.groupBox4.Name = "groupBox4";
          this.groupBox4.Size = new System.Drawing.Size(216, 64);
          this.groupBox4.TabIndex = 6;
          this.groupBox4.TabStop = false;
          this.groupBox4.Text = "Position";
          // 
          // actionButton1
          // 
          this.actionButton1.Location = new System.Drawing.Point(180, 40);
          this.actionButton1.Name = "actionButton1";
          this.actionButton1.Size = new System.Drawing.Size(20, 20);
          this.actionButton1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
          this.actionButton1.Style = Brarira.Windows.Forms.ActionButtonStyle.Custom;
          this.actionButton1.Click += new System.EventHandler(this.ActionButton1_Click);
          // 
          // positionInput
          // 
          this.positionInput.IsMandatory = false;
          this.positionInput.Location = new System.Drawing.Point(4, 16);
          this.positionInput.Name = "positionInput";
          this.positionInput.Size = new System.Drawing.Size(196, 44);
          this.positionInput.TabIndex = 0;
          // 
          // _inputPanel
          // 
          this._inputPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
          this._inputPanel.Location = new System.Drawing.Point(0, 220);
          this._inputPanel.Name = "_inputPanel";
          this._inputPanel.Size = new System.Drawing.Size(240, 80);
          this._inputPanel.Visible = false;
          // 
          // sip
          // 
          this.sip.EnabledChanged += new System.EventHandler(this.Sip_EnabledChanged);
          // 
          // WaypointEditor
          // 
          this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
          this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
          this.BackColor = System.Drawing.Color.White;
          this.ClientSize = new System.Drawing.Size(240, 300);
          this.ControlBox = false;
          this.Controls.Add(this.panel);
          this.Controls.Add(this._inputPanel);
          this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
          this.Menu = this.mainMenu;
          this.Name = "WaypointScreen";
          this.Text = "Waypoint";
          this.Load += new System.EventHandler(this.WaypointScreen_Load);
          this.Closing += new System.ComponentModel.CancelEventHandler(this.WaypointScreen_Closing);
          this.panel.ResumeLayout(false);
          this.groupBox4.ResumeLayout(false);
          this.ResumeLayout(false);

  }

  /// <summary>
  /// Locals must run before ShowDialog so the controls show the waypoint. The result is OK only
  /// after a successful save; the Cancel button returns Cancel.
  /// </summary>
  public DialogResult ShowForWaypoint(Waypoint waypoint)
  {
    this._waypoint = waypoint;
    Locals();
    return this.ShowDialog();
  }

  public Microsoft.WindowsCE.Forms.InputPanel GetInputPanel()
  {
    return sip;
  }

  private void Sip_EnabledChanged(object sender, EventArgs e)
  {
    try
    {
      // Visibility and bounds follow the input panel; any exception while reading them is ignored
      // and the layout stays as it is.
      _inputPanel.Visible = sip.Enabled;
      _inputPanel.Bounds = sip.Bounds;
    }
    catch
    {
    }
  }

  private void CopyTextMenuItem_Click(object sender, EventArgs e)
  {
    // Copy and paste work on the whole panel, not on a single chosen control.
    Brarira.Framework.Clipboard.Copy(this.panel);
  }

  private void PasteTextMenuItem_Click(object sender, EventArgs e)
  {
    Brarira.Framework.Clipboard.Paste(this.panel);
  }

  private void ComboBox1_SelectedIndexChanged(object sender, EventArgs e)
  {
    // -1 is the designer's 'nothing selected' value. A name is filled in only when the box is
    // empty, so a typed name is kept; choosing Parking with an empty name gives "Parking".
    if (this.comboBox1.SelectedValue != -1)
    {
      if (this.nameTextBox.Text == string.Empty)
      {
        this.nameTextBox.Text = ((WaypointType)Enum.ToObject(typeof(WaypointType), this.comboBox1.SelectedValue)).ToString();
      }
    }
  }

  private void WaypointScreen_Load(object sender, EventArgs e)
  {
    Cursor.Current = Cursors.Default;
  }

  private void WaypointScreen_Closing(object sender, CancelEventArgs e)
  {
    // Turns the input panel off on close so it does not stay up after the dialog ends.
    this.sip.Enabled = false;
  }

  private void BtnSave_Click(object sender, EventArgs e)
  {
    try
    {
      // The first Validate that throws ValidationException stops the save and shows its message;
      // the dialog stays open.
      this.positionInput.Validate();
      this.comboBox1.Validate();
      this.nameTextBox.Validate();
      this.notesTextBox.Validate();
    }
    catch (ValidationException ex)
    {
      MessageBox.Show(ex.Message, Brarira.Framework.CE.Program.Title,
                      MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
      return;
    }

    // check default input
    if (!this.positionInput.IsValid)
    {
      // The position control is not mandatory, so an empty position can pass Validate; this check
      // rejects it on its own.
      MessageBox.Show(Resources.Frm_Waypoint_MissingInput, Brarira.Framework.CE.Program.Title,
               MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
      return;
    }

    // save data
    this._waypoint.Position = this.positionInput.Value;
    this._waypoint.Type = (WaypointType)Enum.ToObject(typeof(WaypointType), this.comboBox1.SelectedValue);
    this._waypoint.Name = this.nameTextBox.Text;
    this._waypoint.Notes = this.notesTextBox.Text;

    try
    {
      // The first attempt passes false. A FinalWaypointException leads to an OK/Cancel prompt, and
      // OK retries with true. A WarningException from either attempt is shown and keeps the dialog
      // open. The waypoint object already holds the edited values even when saving stops here.
      this._waypoint.Save(false);
    }
    catch (FinalWaypointException)
    {
      if (MessageBox.Show(Resources.Exc_FinalWaypointException,
                          Brarira.Framework.CE.Program.Title,
                          MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Cancel)
      {
        return;
      }

      try
      {
        this._waypoint.Save(true);
      }
      catch (Ixrinex.GeoScout.WarningException warningException)
      {
        MessageBox.Show(warningException.Message,
                        Brarira.Framework.CE.Program.Title,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
        return;
      }
    }
    catch (Ixrinex.GeoScout.WarningException warningException)
    {
      MessageBox.Show(warningException.Message,
                      Brarira.Framework.CE.Program.Title,
                      MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
      return;
    }

    // save changed
    this.DialogResult = DialogResult.OK;
    this.Close();
  }

  private void ActionButton1_Click(object sender, EventArgs e)
  {
    // get position
    Ixrinex.Gps.Position position = null;
    // Uses the live GPS fix when the receiver reports OK; otherwise the position already in the
    // control is the starting point for the offset dialog.
    if (Program.Gps.Status == Ixrinex.Gps.ReceiverStatus.OK)
    {
      position = Program.Gps.Position;
    }
    else
    {
      position = positionInput.Position;
    }

    using (OffsetPositionDialog selectPositionForm = new OffsetPositionDialog())
    {
      if (selectPositionForm.EditPosition(position) == DialogResult.Cancel)
      {
        return;
      }

      // Only the control changes here; the waypoint receives the position when Save is clicked.
      this.positionInput.Value = selectPositionForm.GetResultPosition();
    }
  }

  private void NotesContextMenu_Popup(object sender, EventArgs e)
  {
    // The menu is cleared first so repeated popups do not pile up items. It holds the notes
    // editor, latitude, longitude and then 26 variable items, where 65 + i runs from 'A' (i = 0)
    // to 'Z' (i = 25).
    this.notesContextMenu.MenuItems.Clear();

    System.Windows.Forms.MenuItem menuItem = new System.Windows.Forms.MenuItem();
    menuItem.Text = Resources.Frm_Waypoint_Notes_ContextMenu;
    menuItem.Click += new EventHandler(this.NotesMenuItem_Click);
    this.notesContextMenu.MenuItems.Add(menuItem);

    menuItem = new System.Windows.Forms.MenuItem();
    menuItem.Text = Resources.Frm_Waypoint_Notes_Menu_SetLatitude;
    menuItem.Click += new EventHandler(this.PuzzleMenuItem_Click);
    this.notesContextMenu.MenuItems.Add(menuItem);

    menuItem = new System.Windows.Forms.MenuItem();
    menuItem.Text = Resources.Frm_Waypoint_Notes_Menu_SetLongitude;
    menuItem.Click += new EventHandler(this.PuzzleMenuItem_Click);
    this.notesContextMenu.MenuItems.Add(menuItem);

    for (int i = 0; i < 26; i++)
    {
      char letter = Convert.ToChar(65 + i);
      menuItem = new System.Windows.Forms.MenuItem();
      menuItem.Text = Resources.Frm_Waypoint_Notes_Menu_SetVariable + letter.ToString();
      menuItem.Click += new EventHandler(this.PuzzleMenuItem_Click);
      this.notesContextMenu.MenuItems.Add(menuItem);
    }
  }

  private void NotesMenuItem_Click(object sender, EventArgs e)
  {
    using (WaypointEditForm editForm = new WaypointEditForm())
    {
      Cursor.Current = Cursors.WaitCursor;

      // Copies the unsaved type, name and notes into the waypoint so the second editor sees them;
      // the position is not copied.
      this._waypoint.Type = (WaypointType)Enum.ToObject(typeof(WaypointType), this.comboBox1.SelectedValue);
      this._waypoint.Name = this.nameTextBox.Text;
      this._waypoint.Notes = this.notesTextBox.Text;

      if (editForm.ShowForWaypoint(this._waypoint) == DialogResult.Cancel)
      {
        return;
      }

      // A returned position is used only when it is valid and not at 0,0; 0,0 is treated as empty
      // and clears the control.
      if (this._waypoint.Position != null &&
          this._waypoint.Position.IsValid &&
          (this._waypoint.Position.Latitude != 0d || this._waypoint.Position.Longitude != 0d))
      {
        this.positionInput.Value = this._waypoint.Position;
      }
      else
      {
        this.positionInput.Clear();
      }
    }
  }

  private void PuzzleMenuItem_Click(object sender, EventArgs e)
  {
    // get text
    string textInput = this.notesTextBox.SelectedText;
    // An empty selection means the whole notes text is used.
    if (textInput == string.Empty)
    {
      textInput = this.notesTextBox.Text;
    }

    // get menu item
    System.Windows.Forms.MenuItem menu = (System.Windows.Forms.MenuItem)sender;

    // set variables
    if (menu.Text.Contains(Resources.Frm_Waypoint_Notes_Menu_SetLatitude))
    {
       this._waypoint.Puzzle.Latitude = textInput;
    }
    else if (menu.Text.Contains(Resources.Frm_Waypoint_Notes_Menu_SetLongitude))
    {
      this._waypoint.Puzzle.Longitude = textInput;
    }
    else
    {
      // Reads the letter at index 7, so the SetVariable text must be exactly 7 characters long.
      // Subtracting 65 maps 'A' to index 0 and 'Z' to index 25. Variables go to
      // Program.Cache.Puzzle, while latitude and longitude go to the waypoint's own puzzle.
      char letter = menu.Text.Substring(7,1).ToCharArray()[0];

      try
      {
        // The text is parsed and then formatted again with the program culture, so a stored value
        // is always a number in that format. A parse failure shows the error message and leaves
        // the slot unchanged.
        Program.Cache.Puzzle.Numbers[(Convert.ToInt32(letter) - 65)] = Double.Parse(textInput, Program.CultureInfo.NumberFormat).ToString(Program.CultureInfo.NumberFormat);
      }
      catch (Exception)
      {
        MessageBox.Show(Resources.Frm_Waypoint_Notes_ErrorSetValue, Brarira.Framework.CE.Program.Title,
                  MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
      }
    }
  }

  #region Locals
  /// <summary>
  /// An invalid or null position clears the control. The name is set after the type, so any name
  /// that the selection handler fills in is replaced by the waypoint's own name.
  /// </summary>
  private void Locals()
  {
    // set
    if (this._waypoint.Position != null &&
        this._waypoint.Position.IsValid)
    {
      this.positionInput.Value = this._waypoint.Position;
    }
    else
    {
      this.positionInput.Clear();
    }

    this.comboBox1.SelectedValue = (int)this._waypoint.Type;
    this.nameTextBox.Text = this._waypoint.Name;
    this.notesTextBox.Text = this._waypoint.Notes;
  }
  #endregion
}
