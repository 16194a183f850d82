/*
 * Windows CE dialog that turns puzzle coordinate formulas into a position. Latitude and longitude
 * are typed as text in which letters stand for decode numbers. Eight number boxes show a window of
 * those numbers, which are kept in Program.Cache.Puzzle.Numbers starting at the puzzle's Offset.
 * Validation copies the boxes back into that array and replaces each letter with its number. It
 * then works out bracketed groups innermost first, evaluates the whole expression, and combines
 * degrees and minutes into a Position. ShowForWaypoint edits an existing waypoint and confirms
 * through buttonOk; ShowPuzzleDialog works on the cache puzzle, where button3 saves the result as
 * a new waypoint.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using Ixrinex.GeoScout;
using Ixrinex.Gps;
using Ixrinex.TiledMaps;
using Waypoint = Ixrinex.GeoScout.Waypoint;

public sealed class WaypointEditForm : System.Windows.Forms.Form
{
  private System.ComponentModel.IContainer components;
  private System.Windows.Forms.MainMenu mainMenu1;
  private System.Windows.Forms.Panel panel1;
  private System.Windows.Forms.Panel panel2;
  private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;
  private System.Windows.Forms.Label label1;
  private System.Windows.Forms.Button button1;
  private System.Windows.Forms.Button buttonOk;
  /// <summary>
  /// The box names do not follow the letters they show: DisplayChars gives textBoxC the letter at
  /// Offset, so at Offset 0 it shows A and textBoxF shows B.
  /// </summary>
  private Brarira.Windows.Forms.TextBox textBoxC;
  private System.Windows.Forms.PictureBox pictureBox3;
  private System.Windows.Forms.Label labelResultPosition;
  private Brarira.Windows.Forms.TextBox textBoxMinutesLatitude;
  private Brarira.Windows.Forms.TextBox textBoxMinutesLongitude;
  private Brarira.Windows.Forms.TextBox textBoxD;
  private Brarira.Windows.Forms.TextBox textBoxE;
  private Brarira.Windows.Forms.TextBox textBoxF;
  private System.Windows.Forms.Label label2;
  private System.Windows.Forms.Label label3;
  private System.Windows.Forms.Label label4;
  private System.Windows.Forms.Label label5;
  private System.Windows.Forms.Label label6;
  private System.Windows.Forms.PictureBox pictureBoxUpDown1Right;
  private Brarira.Windows.Forms.TextBox textBoxI;
  private System.Windows.Forms.Label label7;
  private System.Windows.Forms.Label label8;
  private System.Windows.Forms.PictureBox pictureBoxPasteDegreesLatitude;
  private System.Windows.Forms.PictureBox pictureBoxPasteDegreesLongitude;
  private System.Windows.Forms.Button button2;
  private System.Windows.Forms.Button button3;
  private System.Windows.Forms.Label labelSample;
  private System.Windows.Forms.MenuItem menuItem1;
  private System.Windows.Forms.MenuItem menuItemPaste;
  private System.Windows.Forms.Label label9;
  private Brarira.Windows.Forms.TextBox textBoxG;
  private Brarira.Windows.Forms.TextBox textBoxH;
  private Brarira.Windows.Forms.TextBox textBoxB;
  private System.Windows.Forms.MenuItem menuItemCopy;
  /// <summary>
  /// Null unless ShowForWaypoint set it or button3 created a waypoint; buttonOk uses null to decide
  /// between OK and Cancel.
  /// </summary>
  private Waypoint _selectedWaypoint;
  /// <summary>
  /// Supplies the Offset and the coordinate text; the decode numbers themselves are always read
  /// from and written to Program.Cache.Puzzle.Numbers.
  /// </summary>
  private Puzzle _puzzle;
  /// <summary>
  /// Set by every ValidateCoordinate call that gets past the format checks, even when evaluation
  /// failed, so it is only meaningful after that call returned true.
  /// </summary>
  private Position _position;

  public WaypointEditForm()
  {
    //
    // Required for Windows Form Designer support
    //
    InitializeComponent();
  }

  /// <summary> 
  /// Clean up any resources being used.
  /// </summary>
  protected override void Dispose(bool disposing)
  {
    if (disposing)
    {
      if (components != null)
      {
        components.Dispose();
      }
    }
    base.Dispose(disposing);
  }

  #region Windows Form Designer generated code
  /// <summary>
  /// Required method for Designer support - do not modify
  /// the contents of this method with the code editor.
  /// </summary>
  private void InitializeComponent()
  {
    this.components = new System.ComponentModel.Container();
    System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WaypointEditForm));
    this.mainMenu1 = new System.Windows.Forms.MainMenu();
    this.menuItem1 = new System.Windows.Forms.MenuItem();
    this.menuItemCopy = new System.Windows.Forms.MenuItem();
    this.menuItemPaste = new System.Windows.Forms.MenuItem();
    this.panel1 = new System.Windows.Forms.Panel();
    this.textBoxI = new Brarira.Windows.Forms.TextBox();
    this.label7 = new System.Windows.Forms.Label();
    this.pictureBoxUpDown1Right = new System.Windows.Forms.PictureBox();
    this.label2 = new System.Windows.Forms.Label();
    this.labelSample = new System.Windows.Forms.Label();
    this.textBoxF = new Brarira.Windows.Forms.TextBox();
    this.textBoxE = new Brarira.Windows.Forms.TextBox();
    this.textBoxMinutesLongitude = new Brarira.Windows.Forms.TextBox();
    this.textBoxMinutesLatitude = new Brarira.Windows.Forms.TextBox();
    this.textBoxD = new Brarira.Windows.Forms.TextBox();
    this.labelResultPosition = new System.Windows.Forms.Label();
    this.pictureBox3 = new System.Windows.Forms.PictureBox();
    this.buttonOk = new System.Windows.Forms.Button();
    this.button1 = new System.Windows.Forms.Button();
    this.label1 = new System.Windows.Forms.Label();
    this.textBoxC = new Brarira.Windows.Forms.TextBox();
    this.label3 = new System.Windows.Forms.Label();
    this.label4 = new System.Windows.Forms.Label();
    this.label5 = new System.Windows.Forms.Label();
    this.label6 = new System.Windows.Forms.Label();
    this.label8 = new System.Windows.Forms.Label();
    this.pictureBoxPasteDegreesLatitude = new System.Windows.Forms.PictureBox();
    this.pictureBoxPasteDegreesLongitude = new System.Windows.Forms.PictureBox();
    this.button2 = new System.Windows.Forms.Button();
    this.button3 = new System.Windows.Forms.Button();
    this.label9 = new System.Windows.Forms.Label();
    this.textBoxG = new Brarira.Windows.Forms.TextBox();
    this.textBoxH = new Brarira.Windows.Forms.TextBox();
    this.textBoxB = new Brarira.Windows.Forms.TextBox();
    this.panel2 = new System.Windows.Forms.Panel();
    this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel(this.components);
    this.panel1.SuspendLayout();
    this.SuspendLayout();
    // 
    // mainMenu1
    // 
    this.mainMenu1.MenuItems.Add(this.menuItem1);
    // 
    // menuItem1
    // 
    this.menuItem1.MenuItems.Add(this.menuItemCopy);
    this.menuItem1.MenuItems.Add(this.menuItemPaste);
    this.menuItem1.Text = "Menu";
    // 
    // menuItemCopy
    // 
    this.menuItemCopy.Text = StringResources.LookupString(-6711854);
    this.menuItemCopy.Click += new System.EventHandler(this.menuItemCopy_Click);
    // 
    // menuItemPaste
    // 
    this.menuItemPaste.Text = "Paste";
    this.menuItemPaste.Click += new System.EventHandler(this.menuItemPaste_Click);
    // 
    // panel1
    // 
    this.panel1.AutoScroll = true;
    this.panel1.Controls.Add(this.label2);
    this.panel1.Controls.Add(this.textBoxB);
    this.panel1.Controls.Add(this.labelResultPosition);
    this.panel1.Controls.Add(this.buttonOk);
    this.panel1.Controls.Add(this.button2);
    this.panel1.Controls.Add(this.pictureBoxPasteDegreesLongitude);
    this.panel1.Controls.Add(this.textBoxMinutesLongitude);
    this.panel1.Controls.Add(this.pictureBoxPasteDegreesLatitude);
    this.panel1.Controls.Add(this.textBoxMinutesLatitude);
    this.panel1.Controls.Add(this.label1);
    this.panel1.Controls.Add(this.pictureBoxUpDown1Right);
    this.panel1.Controls.Add(this.textBoxI);
    this.panel1.Controls.Add(this.label7);
    this.panel1.Controls.Add(this.label9);
    this.panel1.Controls.Add(this.label3);
    this.panel1.Controls.Add(this.label4);
    this.panel1.Controls.Add(this.label5);
    this.panel1.Controls.Add(this.label6);
    this.panel1.Controls.Add(this.textBoxC);
    this.panel1.Controls.Add(this.label8);
    this.panel1.Controls.Add(this.textBoxH);
    this.panel1.Controls.Add(this.textBoxG);
    this.panel1.Controls.Add(this.textBoxD);
    this.panel1.Controls.Add(this.textBoxE);
    this.panel1.Controls.Add(this.textBoxF);
    this.panel1.Controls.Add(this.pictureBox3);
    this.panel1.Controls.Add(this.button1);
    this.panel1.Controls.Add(this.button3);
    this.panel1.Controls.Add(this.labelSample);
    this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
    this.panel1.Location = new System.Drawing.Point(0, 0);
    this.panel1.Name = "panel1";
    this.panel1.Size = new System.Drawing.Size(240, 280);
    // 
    // textBoxI
    // 
    this.textBoxI.Caption = "";
    this.textBoxI.CharacterCasing = Brarira.Windows.Forms.CharacterCasing.Lower;
    this.textBoxI.DecimalPlaces = 1;
    this.textBoxI.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
    this.textBoxI.IsMandatory = false;
    this.textBoxI.Location = new System.Drawing.Point(24, 156);
    this.textBoxI.MaxLength = 10;
    this.textBoxI.MaxNumericValue = 999;
    this.textBoxI.MinNumericValue = 0;
    this.textBoxI.Name = "textBoxI";
    this.textBoxI.NumericValue = 0;
    this.textBoxI.Size = new System.Drawing.Size(40, 19);
    this.textBoxI.Style = Brarira.Windows.Forms.TextBoxStyle.Text;
    this.textBoxI.TabIndex = 6;
    // 
    // label7
    // 
    this.label7.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
    this.label7.Location = new System.Drawing.Point(4, 160);
    this.label7.Name = "label7";
    this.label7.Size = new System.Drawing.Size(16, 12);
    this.label7.Text = "I:";
    // 
    // pictureBoxUpDown1Right
    // 
    this.pictureBoxUpDown1Right.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxUpDown1Right.Image")));
    this.pictureBoxUpDown1Right.Location = new System.Drawing.Point(24, 196);
    this.pictureBoxUpDown1Right.Name = "pictureBoxUpDown1Right";
    this.pictureBoxUpDown1Right.Size = new System.Drawing.Size(20, 20);
    this.pictureBoxUpDown1Right.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
    this.pictureBoxUpDown1Right.Click += new System.EventHandler(this.pictureBoxUpDown1Right_Click);
    // 
    // label2
    // 
    this.label2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
    this.label2.Location = new System.Drawing.Point(4, 180);
    this.label2.Name = "label2";
    this.label2.Size = new System.Drawing.Size(16, 12);
    this.label2.Text = StringResources.LookupString(-6693521);
    // 
    // labelSample
    // 
    this.labelSample.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
    this.labelSample.Location = new System.Drawing.Point(4, 4);
    this.labelSample.Name = "labelSample";
    this.labelSample.Size = new System.Drawing.Size(216, 16);
    this.labelSample.Text = "Fill in decode numbers (A-I)";
    // 
    // textBoxF
    // 
    this.textBoxF.Caption = "";
    this.textBoxF.CharacterCasing = Brarira.Windows.Forms.CharacterCasing.Lower;
    this.textBoxF.DecimalPlaces = 1;
    this.textBoxF.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
    this.textBoxF.IsMandatory = false;
    this.textBoxF.Location = new System.Drawing.Point(24, 56);
    this.textBoxF.MaxLength = 10;
    this.textBoxF.MaxNumericValue = 999;
    this.textBoxF.MinNumericValue = 0;
    this.textBoxF.Name = "textBoxF";
    this.textBoxF.NumericValue = 0;
    this.textBoxF.Size = new System.Drawing.Size(40, 19);
    this.textBoxF.Style = Brarira.Windows.Forms.TextBoxStyle.Text;
    this.textBoxF.TabIndex = 1;
    // 
    // textBoxE
    // 
    this.textBoxE.Caption = "";
    this.textBoxE.CharacterCasing = Brarira.Windows.Forms.CharacterCasing.Lower;
    this.textBoxE.DecimalPlaces = 1;
    this.textBoxE.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
    this.textBoxE.IsMandatory = false;
    this.textBoxE.Location = new System.Drawing.Point(24, 76);
    this.textBoxE.MaxLength = 10;
    this.textBoxE.MaxNumericValue = 999;
    this.textBoxE.MinNumericValue = 0;
    this.textBoxE.Name = "textBoxE";
    this.textBoxE.NumericValue = 0;
    this.textBoxE.Size = new System.Drawing.Size(40, 19);
    this.textBoxE.Style = Brarira.Windows.Forms.TextBoxStyle.Text;
    this.textBoxE.TabIndex = 2;
    // 
    // textBoxMinutesLongitude
    // 
    this.textBoxMinutesLongitude.Caption = "";
    this.textBoxMinutesLongitude.CharacterCasing = Brarira.Windows.Forms.CharacterCasing.Upper;
    this.textBoxMinutesLongitude.DecimalPlaces = 3;
    this.textBoxMinutesLongitude.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
    this.textBoxMinutesLongitude.IsMandatory = false;
    this.textBoxMinutesLongitude.Location = new System.Drawing.Point(70, 88);
    this.textBoxMinutesLongitude.MaxLength = 999;
    this.textBoxMinutesLongitude.MaxNumericValue = 59.999;
    this.textBoxMinutesLongitude.MinNumericValue = 0;
    this.textBoxMinutesLongitude.Name = "textBoxMinutesLongitude";
    this.textBoxMinutesLongitude.NumericValue = 0;
    this.textBoxMinutesLongitude.Size = new System.Drawing.Size(122, 19);
    this.textBoxMinutesLongitude.Style = Brarira.Windows.Forms.TextBoxStyle.Text;
    this.textBoxMinutesLongitude.TabIndex = 15;
    // 
    // textBoxMinutesLatitude
    // 
    this.textBoxMinutesLatitude.Caption = "";
    this.textBoxMinutesLatitude.CharacterCasing = Brarira.Windows.Forms.CharacterCasing.Upper;
    this.textBoxMinutesLatitude.DecimalPlaces = 3;
    this.textBoxMinutesLatitude.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
    this.textBoxMinutesLatitude.IsMandatory = false;
    this.textBoxMinutesLatitude.Location = new System.Drawing.Point(70, 63);
    this.textBoxMinutesLatitude.MaxLength = 999;
    this.textBoxMinutesLatitude.MaxNumericValue = 59.999;
    this.textBoxMinutesLatitude.MinNumericValue = 0;
    this.textBoxMinutesLatitude.Name = "textBoxMinutesLatitude";
    this.textBoxMinutesLatitude.NumericValue = 0;
    this.textBoxMinutesLatitude.Size = new System.Drawing.Size(122, 19);
    this.textBoxMinutesLatitude.Style = Brarira.Windows.Forms.TextBoxStyle.Text;
    this.textBoxMinutesLatitude.TabIndex = 12;
    // 
    // textBoxD
    // 
    this.textBoxD.Caption = "";
    this.textBoxD.CharacterCasing = Brarira.Windows.Forms.CharacterCasing.Lower;
    this.textBoxD.DecimalPlaces = 1;
    this.textBoxD.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
    this.textBoxD.IsMandatory = false;
    this.textBoxD.Location = new System.Drawing.Point(24, 96);
    this.textBoxD.MaxLength = 10;
    this.textBoxD.MaxNumericValue = 999;
    this.textBoxD.MinNumericValue = 0;
    this.textBoxD.Name = "textBoxD";
    this.textBoxD.NumericValue = 0;
    this.textBoxD.Size = new System.Drawing.Size(40, 19);
    this.textBoxD.Style = Brarira.Windows.Forms.TextBoxStyle.Text;
    this.textBoxD.TabIndex = 3;
    // 
    // labelResultPosition
    // 
    this.labelResultPosition.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
    this.labelResultPosition.Location = new System.Drawing.Point(72, 136);
    this.labelResultPosition.Name = "labelResultPosition";
    this.labelResultPosition.Size = new System.Drawing.Size(146, 47);
    this.labelResultPosition.Text = StringResources.LookupString(-6693546);
    // 
    // pictureBox3
    // 
    this.pictureBox3.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox3.Image")));
    this.pictureBox3.Location = new System.Drawing.Point(24, 16);
    this.pictureBox3.Name = "pictureBox3";
    this.pictureBox3.Size = new System.Drawing.Size(20, 20);
    this.pictureBox3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
    this.pictureBox3.Click += new System.EventHandler(this.pictureBox3_Click);
    // 
    // buttonOk
    // 
    this.buttonOk.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
    this.buttonOk.Location = new System.Drawing.Point(72, 196);
    this.buttonOk.Name = "buttonOk";
    this.buttonOk.Size = new System.Drawing.Size(70, 20);
    this.buttonOk.TabIndex = 20;
    this.buttonOk.Text = "Ok";
    this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
    // 
    // button1
    // 
    this.button1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
    this.button1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
    this.button1.Location = new System.Drawing.Point(148, 196);
    this.button1.Name = "button1";
    this.button1.Size = new System.Drawing.Size(70, 20);
    this.button1.TabIndex = 21;
    this.button1.Text = "Cancel";
    // 
    // label1
    // 
    this.label1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
    this.label1.Location = new System.Drawing.Point(70, 20);
    this.label1.Name = "label1";
    this.label1.Size = new System.Drawing.Size(148, 40);
    this.label1.Text = "Computed coordinates:";
    // 
    // textBoxC
    // 
    this.textBoxC.Caption = "";
    this.textBoxC.CharacterCasing = Brarira.Windows.Forms.CharacterCasing.Lower;
    this.textBoxC.DecimalPlaces = 1;
    this.textBoxC.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
    this.textBoxC.IsMandatory = false;
    this.textBoxC.Location = new System.Drawing.Point(24, 36);
    this.textBoxC.MaxLength = 10;
    this.textBoxC.MaxNumericValue = 999;
    this.textBoxC.MinNumericValue = 0;
    this.textBoxC.Name = "textBoxC";
    this.textBoxC.NumericValue = 0;
    this.textBoxC.Size = new System.Drawing.Size(40, 19);
    this.textBoxC.Style = Brarira.Windows.Forms.TextBoxStyle.Text;
    this.textBoxC.TabIndex = 0;
    // 
    // label3
    // 
    this.label3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
    this.label3.Location = new System.Drawing.Point(4, 120);
    this.label3.Name = "label3";
    this.label3.Size = new System.Drawing.Size(16, 12);
    this.label3.Text = "H:";
    // 
    // label4
    // 
    this.label4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
    this.label4.Location = new System.Drawing.Point(4, 100);
    this.label4.Name = "label4";
    this.label4.Size = new System.Drawing.Size(16, 12);
    this.label4.Text = "D:";
    // 
    // label5
    // 
    this.label5.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
    this.label5.Location = new System.Drawing.Point(4, 80);
    this.label5.Name = "label5";
    this.label5.Size = new System.Drawing.Size(16, 12);
    this.label5.Text = "E:";
    // 
    // label6
    // 
    this.label6.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
    this.label6.Location = new System.Drawing.Point(4, 60);
    this.label6.Name = "label6";
    this.label6.Size = new System.Drawing.Size(16, 12);
    this.label6.Text = "F:";
    // 
    // label8
    // 
    this.label8.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
    this.label8.Location = new System.Drawing.Point(4, 40);
    this.label8.Name = "label8";
    this.label8.Size = new System.Drawing.Size(16, 12);
    this.label8.Text = "C:";
    // 
    // pictureBoxPasteDegreesLatitude
    // 
    this.pictureBoxPasteDegreesLatitude.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxPasteDegreesLatitude.Image")));
    this.pictureBoxPasteDegreesLatitude.Location = new System.Drawing.Point(198, 63);
    this.pictureBoxPasteDegreesLatitude.Name = "pictureBoxPasteDegreesLatitude";
    this.pictureBoxPasteDegreesLatitude.Size = new System.Drawing.Size(20, 20);
    this.pictureBoxPasteDegreesLatitude.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
    this.pictureBoxPasteDegreesLatitude.Click += new System.EventHandler(this.pictureBoxPasteDegreesLatitude_Click);
    // 
    // pictureBoxPasteDegreesLongitude
    // 
    this.pictureBoxPasteDegreesLongitude.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxPasteDegreesLongitude.Image")));
    this.pictureBoxPasteDegreesLongitude.Location = new System.Drawing.Point(198, 88);
    this.pictureBoxPasteDegreesLongitude.Name = "pictureBoxPasteDegreesLongitude";
    this.pictureBoxPasteDegreesLongitude.Size = new System.Drawing.Size(20, 20);
    this.pictureBoxPasteDegreesLongitude.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
    this.pictureBoxPasteDegreesLongitude.Click += new System.EventHandler(this.pictureBoxPasteDegreesLongitude_Click);
    // 
    // button2
    // 
    this.button2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
    this.button2.Location = new System.Drawing.Point(72, 112);
    this.button2.Name = "button2";
    this.button2.Size = new System.Drawing.Size(70, 20);
    this.button2.TabIndex = 17;
    this.button2.Text = "Ok";
    this.button2.Click += new System.EventHandler(this.button2_Click);
    // 
    // button3
    // 
    this.button3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
    this.button3.Location = new System.Drawing.Point(148, 112);
    this.button3.Name = "button3";
    this.button3.Size = new System.Drawing.Size(70, 20);
    this.button3.TabIndex = 18;
    this.button3.Text = "Ok";
    this.button3.Click += new System.EventHandler(this.button3_Click);
    // 
    // label9
    // 
    this.label9.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
    this.label9.Location = new System.Drawing.Point(4, 140);
    this.label9.Name = "label9";
    this.label9.Size = new System.Drawing.Size(16, 12);
    this.label9.Text = StringResources.LookupString(-6693952);
    // 
    // textBoxG
    // 
    this.textBoxG.Caption = "";
    this.textBoxG.CharacterCasing = Brarira.Windows.Forms.CharacterCasing.Lower;
    this.textBoxG.DecimalPlaces = 1;
    this.textBoxG.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
    this.textBoxG.IsMandatory = false;
    this.textBoxG.Location = new System.Drawing.Point(24, 116);
    this.textBoxG.MaxLength = 10;
    this.textBoxG.MaxNumericValue = 999;
    this.textBoxG.MinNumericValue = 0;
    this.textBoxG.Name = StringResources.LookupString(-6694119);
    this.textBoxG.NumericValue = 0;
    this.textBoxG.Size = new System.Drawing.Size(40, 19);
    this.textBoxG.Style = Brarira.Windows.Forms.TextBoxStyle.Text;
    this.textBoxG.TabIndex = 4;
    // 
    // textBoxH
    // 
    this.textBoxH.Caption = "";
    this.textBoxH.CharacterCasing = Brarira.Windows.Forms.CharacterCasing.Lower;
    this.textBoxH.DecimalPlaces = 1;
    this.textBoxH.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
    this.textBoxH.IsMandatory = false;
    this.textBoxH.Location = new System.Drawing.Point(24, 136);
    this.textBoxH.MaxLength = 10;
    this.textBoxH.MaxNumericValue = 999;
    this.textBoxH.MinNumericValue = 0;
    this.textBoxH.Name = StringResources.LookupString(-6694090);
    this.textBoxH.NumericValue = 0;
    this.textBoxH.Size = new System.Drawing.Size(40, 19);
    this.textBoxH.Style = Brarira.Windows.Forms.TextBoxStyle.Text;
    this.textBoxH.TabIndex = 5;
    // 
    // textBoxB
    // 
    this.textBoxB.Caption = "";
    this.textBoxB.CharacterCasing = Brarira.Windows.Forms.CharacterCasing.Lower;
    this.textBoxB.DecimalPlaces = 1;
    this.textBoxB.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
    this.textBoxB.IsMandatory = false;
    this.textBoxB.Location = new System.Drawing.Point(24, 176);
    this.textBoxB.MaxLength = 10;
    this.textBoxB.MaxNumericValue = 999;
    this.textBoxB.MinNumericValue = 0;
    this.textBoxB.Name = StringResources.LookupString(-6693529);
    this.textBoxB.NumericValue = 0;
    this.textBoxB.Size = new System.Drawing.Size(40, 19);
    this.textBoxB.Style = Brarira.Windows.Forms.TextBoxStyle.Text;
    this.textBoxB.TabIndex = 42;
    // 
    // panel2
    // 
    this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
    this.panel2.Location = new System.Drawing.Point(0, 280);
    this.panel2.Name = "panel2";
    this.panel2.Size = new System.Drawing.Size(240, 80);
    this.panel2.Visible = false;
    // 
    // inputPanel1
    // 
    this.inputPanel1.EnabledChanged += new System.EventHandler(this.inputPanel1_EnabledChanged);
    // 
    // WaypointEditForm
    // 
    this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
    this.BackColor = System.Drawing.Color.White;
    this.ClientSize = new System.Drawing.Size(240, 360);
    this.ControlBox = false;
    this.Controls.Add(this.panel1);
    this.Controls.Add(this.panel2);
    this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
    this.Menu = this.mainMenu1;
    this.Name = "FormCharacter";
    this.Text = "Transform coordinates";
    this.Closing += new System.ComponentModel.CancelEventHandler(this.FormCharacter_Closing);
    this.panel1.ResumeLayout(false);
    this.ResumeLayout(false);

  }
  #endregion

  /// <summary>
  /// Exposes the soft input panel so callers can enable or inspect it.
  /// </summary>
  public InputPanel GetInputPanel() {
    return inputPanel1;
  }

  /// <summary>
  /// Copy and paste hand the whole scrolling panel to the clipboard helper rather than a single
  /// box.
  /// </summary>
  private void menuItemCopy_Click(object sender, System.EventArgs e) {
    Brarira.Framework.Clipboard.Copy(this.panel1);
  }

  private void menuItemPaste_Click(object sender, System.EventArgs e) {
    Brarira.Framework.Clipboard.Paste(this.panel1);
  }

  /// <summary>
  /// Reads the cache puzzle directly, so _selectedWaypoint keeps whatever it already held and
  /// button3 stays available for creating a waypoint.
  /// </summary>
  public DialogResult ShowPuzzleDialog() {
    _puzzle = Program.Cache.Puzzle;
    Update();

    inputPanel1.Enabled = false;
    Cursor.Current = Cursors.Default;
    return ShowDialog();
  }

  /// <summary>
  /// Edit mode: button3 is disabled, so confirming goes through buttonOk, which saves into the
  /// given waypoint.
  /// </summary>
  public DialogResult ShowForWaypoint(Waypoint selectedWaypoint) {
    _selectedWaypoint = selectedWaypoint;
    _puzzle = selectedWaypoint.Puzzle;

    // Prefills only when the puzzle has no latitude text and the waypoint is not at zero. Example:
    // latitude -33.87 gives Floor(33.87) = 33, then the looked-up separator, then the suffix used
    // for negative values.
    if((_puzzle.Latitude == string.Empty) && _selectedWaypoint.Position.Latitude != 0.0) {
      _puzzle.Latitude = (Math.Floor(Math.Abs(selectedWaypoint.Position.Latitude)).ToString() + StringResources.LookupString(-6712272));
      if(selectedWaypoint.Position.Latitude > 0.0) {
        _puzzle.Latitude += StringResources.LookupString(-6694875);
      }
      else {
        _puzzle.Latitude += StringResources.LookupString(-6694883);
      }
    }

    if((_puzzle.Longitude == string.Empty) && _selectedWaypoint.Position.Longitude != 0.0) {
      _puzzle.Longitude = (Math.Floor(Math.Abs(selectedWaypoint.Position.Longitude)).ToString() + StringResources.LookupString(-6712272));
      if(selectedWaypoint.Position.Longitude > 0.0) {
        _puzzle.Longitude += StringResources.LookupString(-6693973);
      }
      else {
        _puzzle.Longitude += StringResources.LookupString(-6694891);
      }
    }

    Update();
    button3.Enabled = false;
    inputPanel1.Enabled = false;
    Cursor.Current = Cursors.Default;
    return ShowDialog();
  }

  /// <summary>
  /// Returns the edited waypoint, or the one button3 created, after the dialog closes.
  /// </summary>
  public Waypoint GetWaypoint() {
    return _selectedWaypoint;
  }

  /// <summary>
  /// Degrees are the text before the first space; with no space the whole text comes back, and
  /// empty text yields an empty string, which ValidateCoordinate rejects.
  /// </summary>
  private string GetDegreesLatitude() {
    try {
      return textBoxMinutesLatitude.Text.Split(' ')[0];
    }
    catch {
      return string.Empty;
    }
  }

  /// <summary>
  /// Takes the text from the looked-up separator onwards and drops the final hemisphere character;
  /// the separator itself stays in and is stripped later by ValidateCalc. A missing separator makes
  /// IndexOf return -1, Substring throws, and an empty string results.
  /// </summary>
  private string GetMinutesLatitude() {
    try {
      string s = textBoxMinutesLatitude.Text.Substring(textBoxMinutesLatitude.Text.IndexOf(StringResources.LookupString(-6712272)));
      s = s.Substring(0, s.Length - 1);
      return s;
    }
    catch {
      return string.Empty;
    }
  }

  /// <summary>
  /// Accepts only one of the two looked-up suffixes as the last character; anything else counts as
  /// missing.
  /// </summary>
  private string GetNorthSouth() {
    if(string.IsNullOrEmpty(textBoxMinutesLatitude.Text)) {
      return string.Empty;
    }

    string s = textBoxMinutesLatitude.Text.Substring(textBoxMinutesLatitude.Text.Length - 1);
    if((s == StringResources.LookupString(-6694875)) || (s == StringResources.LookupString(-6694883))) {
      return s;
    }

    return string.Empty;
  }

  private string GetDegreesLongitude() {
    try {
      return textBoxMinutesLongitude.Text.Split(' ')[0];
    }
    catch {
      return string.Empty;
    }
  }

  private string GetMinutesLongitude() {
    try {
      string s = textBoxMinutesLongitude.Text.Substring(textBoxMinutesLongitude.Text.IndexOf(StringResources.LookupString(-6712272)));
      s = s.Substring(0, s.Length - 1);
      return s;
    }
    catch {
      return string.Empty;
    }
  }

  private string GetEastWest() {
    if(string.IsNullOrEmpty(textBoxMinutesLongitude.Text)) {
      return string.Empty;
    }

    string s = textBoxMinutesLongitude.Text.Substring(textBoxMinutesLongitude.Text.Length - 1);
    if((s == StringResources.LookupString(-6693973)) || (s == StringResources.LookupString(-6694891))) {
      return s;
    }

    return string.Empty;
  }

  private void FormCharacter_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
    inputPanel1.Enabled = false;
  }

  /// <summary>
  /// Both arrows are disabled first, and UpdateChar runs before Offset changes so the current box
  /// values land in the slots they were shown for; swapping these steps would write them one slot
  /// off. DisplayChars re-enables the arrows from the new Offset.
  /// </summary>
  private void pictureBox3_Click(object sender, System.EventArgs e) {
    pictureBox3.Enabled = false;
    pictureBoxUpDown1Right.Enabled = false;
    UpdateChar();
    _puzzle.Offset--;
    DisplayChars();
  }

  private void pictureBoxUpDown1Right_Click(object sender, System.EventArgs e) {
    pictureBox3.Enabled = false;
    pictureBoxUpDown1Right.Enabled = false;
    UpdateChar();
    _puzzle.Offset ++;
    DisplayChars();
  }

  private void pictureBoxPasteDegreesLatitude_Click(object sender, System.EventArgs e) {
    textBoxMinutesLatitude.Text = Brarira.Framework.Clipboard.GetClipboardText();
  }

  private void pictureBoxPasteDegreesLongitude_Click(object sender, System.EventArgs e) {
    textBoxMinutesLongitude.Text = Brarira.Framework.Clipboard.GetClipboardText();
  }

  /// <summary>
  /// Only recomputes and shows the result; nothing is saved.
  /// </summary>
  private void button2_Click(object sender, System.EventArgs e) {
    ValidateCoordinate();
  }

  private void button3_Click(object sender, System.EventArgs e) {
    if(!ValidateCoordinate()) {
      return;
    }

    // Stores the number boxes and coordinate text in the cache before the waypoint is built. The
    // name is a looked-up prefix plus the current waypoint count plus one, so with 3 waypoints the
    // suffix is 4.
    UpdateClose();
    _selectedWaypoint = new Waypoint();
    _selectedWaypoint.CacheId = Program.Cache.Id;
    _selectedWaypoint.Position = new Position(_position.Latitude, _position.Longitude);
    _selectedWaypoint.Name = StringResources.LookupString(-6694899) + (Program.Cache.Waypoints.Count + 1).ToString();
    _selectedWaypoint.Notes = textBoxMinutesLatitude.Text + StringResources.LookupString(-6705605) + textBoxMinutesLongitude.Text;
    _selectedWaypoint.Puzzle = _puzzle;
    _selectedWaypoint.Save(false);
    DialogResult = DialogResult.OK;
    Close();
  }

  private void buttonOk_Click(object sender, System.EventArgs e) {
    // UpdateClose runs before validation, so the typed text and numbers are saved to the cache
    // even when validation fails and the dialog stays open.
    UpdateClose();
    if(_selectedWaypoint != null) {
      if(!ValidateCoordinate()) {
        return;
      }
      DialogResult = DialogResult.OK;
      // _position is assigned only after ValidateCoordinate has succeeded on the current
      // formulas.
      _selectedWaypoint.Position = _position;
      // A failed save is ignored and the dialog still closes with OK.
      try {
        _selectedWaypoint.Save(false);
      }
      catch {
      }
    }
    else {
      DialogResult = DialogResult.Cancel;
    }

    Close();
  }

  /// <summary>
  /// Loads the coordinate text from _puzzle and refreshes the letter window; it must run after
  /// _puzzle is assigned.
  /// </summary>
  private void Update() {
    textBoxMinutesLatitude.Text = _puzzle.Latitude;
    textBoxMinutesLongitude.Text = _puzzle.Longitude;

    DisplayChars();
  }

  private void UpdateClose() {
    UpdateChar();
    _puzzle.Latitude = textBoxMinutesLatitude.Text;
    _puzzle.Longitude = textBoxMinutesLongitude.Text;
    Program.Cache.Save();
  }

  /// <summary>
  /// Writes the eight boxes to Numbers at Offset through Offset + 7, in the same order DisplayChars
  /// reads them.
  /// </summary>
  private void UpdateChar() {
    Program.Cache.Puzzle.Numbers[_puzzle.Offset] = textBoxC.Text;
    Program.Cache.Puzzle.Numbers[_puzzle.Offset + 1] = textBoxF.Text;
    Program.Cache.Puzzle.Numbers[_puzzle.Offset + 2] = textBoxE.Text;
    Program.Cache.Puzzle.Numbers[_puzzle.Offset + 3] = textBoxD.Text;
    Program.Cache.Puzzle.Numbers[_puzzle.Offset + 4] = textBoxG.Text;
    Program.Cache.Puzzle.Numbers[_puzzle.Offset + 5] = textBoxH.Text;
    Program.Cache.Puzzle.Numbers[_puzzle.Offset + 6] = textBoxI.Text;
    Program.Cache.Puzzle.Numbers[_puzzle.Offset + 7] = textBoxB.Text;
  }

  /// <summary>
  /// Offset runs from 0 to 18, which keeps the last letter shown at 65 + 18 + 7, that is Z.
  /// </summary>
  private void DisplayChars() {
    DisplayChar(_puzzle.Offset, label8, textBoxC);
    DisplayChar(_puzzle.Offset + 1, label6, textBoxF);
    DisplayChar(_puzzle.Offset + 2, label5, textBoxE);
    DisplayChar(_puzzle.Offset + 3, label4, textBoxD);
    DisplayChar(_puzzle.Offset + 4, label3, textBoxG);
    DisplayChar(_puzzle.Offset + 5, label9, textBoxH);
    DisplayChar(_puzzle.Offset + 6, label7, textBoxI);
    DisplayChar(_puzzle.Offset + 7, label2, textBoxB);
    pictureBox3.Enabled = _puzzle.Offset > 0;
    pictureBoxUpDown1Right.Enabled = _puzzle.Offset < 18;
  }

  /// <summary>
  /// The letter comes from the array index, so index 0 is A and index 25 is Z.
  /// </summary>
  private void DisplayChar(int index, Label label, Brarira.Windows.Forms.TextBox textBox) {
    char letter = Convert.ToChar(65 + index);
    label.Text = letter.ToString();
    textBox.Text = Program.Cache.Puzzle.Numbers[index];
  }

  private bool ValidateCoordinate() {
    if(string.IsNullOrEmpty(GetDegreesLatitude()) || string.IsNullOrEmpty(GetMinutesLatitude()) || string.IsNullOrEmpty(GetNorthSouth())) {
      MessageBox.Show( "You need to specify full coordinates in format: A.AAA*BBBCCCD", Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1 );
      return false;
    }

    if(string.IsNullOrEmpty(GetDegreesLongitude()) || string.IsNullOrEmpty(GetMinutesLongitude()) || string.IsNullOrEmpty(GetEastWest())) {
      MessageBox.Show( "You need to specify full coordinates in format: A.AAA*BBBCCCD", Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1 );
      return false;
    }

    // The label is set to the failure text first and only replaced once a Position has been built.
    inputPanel1.Enabled = false;
    labelResultPosition.Text="Invalid coordinates";
    bool ret = true;
    // Moves the current box values into Numbers so ValidateCalc substitutes what is on screen.
    UpdateChar();

    Geocode geocodeResult;
    geocodeResult = new Geocode();
    try {
      // Degrees plus minutes divided by 60: degrees 50 and minutes 30 give 50.5, and the
      // negative-hemisphere suffix turns that into -50.5. Each axis has its own try block, so both
      // errors can be reported in one pass.
      geocodeResult.Latitude = ValidateCalc(GetDegreesLatitude());
      geocodeResult.Latitude += ValidateCalc(GetMinutesLatitude()) / 60.0;
      if(GetNorthSouth() == StringResources.LookupString(-6694883)) {
        geocodeResult.Latitude *= -1;
      }
    }
    catch(Exception ex) {
      ret = false;
      MessageBox.Show("Invalid Latitude: " + ex.Message, Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
    }

    try {
      geocodeResult.Longitude = ValidateCalc(GetDegreesLongitude());
      geocodeResult.Longitude += ValidateCalc(GetMinutesLongitude()) / 60.0;
      if(GetEastWest() == StringResources.LookupString(-6694891)) {
        geocodeResult.Longitude *= -1;
      }
    }
    catch(Exception ex) {
      ret = false;
      MessageBox.Show("Invalid Longitude: " + ex.Message, Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
    }

    _position = new Position(Settings.PositionFormat, geocodeResult.Latitude, geocodeResult.Longitude);
    labelResultPosition.Text="Result coordinates:\n" + _position.LatitudeString() + "\n" + _position.LongitudeString();
    return ret;
  }

  /// <summary>
  /// Strips the separator, upper-cases so lower-case letters are substituted too, and treats square
  /// brackets as parentheses. Each letter becomes its decode number formatted in
  /// Program.CultureInfo; a letter with no number throws. Example: with A = 3 and B = 4, "(a+b)*2"
  /// becomes "(3+4)*2", then "7*2", then 14.
  /// </summary>
  private double ValidateCalc(string c) {
    c=c.Replace( StringResources.LookupString(-6712272), string.Empty).ToUpper();
    c = c.Replace( "[", "(" );
    c = c.Replace( "]", ")" );

    string replaced = string.Empty;
    string s;
    foreach(char ch in c.ToCharArray()) {
      if((ch >= 'A') && (ch <= 'Z')) {
        s = Program.Cache.Puzzle.Numbers[Convert.ToInt32(ch) - Convert.ToInt32('A')];
        if(string.IsNullOrEmpty(s)) {
          throw new Ixrinex.GeoScout.WarningException(ch.ToString() + " is not defined in the decode section." );
        }
        replaced += double.Parse(s).ToString(Program.CultureInfo.NumberFormat);
      }
      else {
        replaced += ch.ToString();
      }
    }

    Ixrinex.GeoScout.MathCalc mc = new Ixrinex.GeoScout.MathCalc();

    int indexLeftParenthesis;
    // A later "(" moves the start, so the first ")" found always closes the innermost group, which
    // is replaced by its value before scanning again. An opening parenthesis at the very end
    // leaves the inner loop empty, so found stays false and an exception is thrown.
    while(replaced.Contains("(")) {
      indexLeftParenthesis = replaced.IndexOf("(");
      bool found = false;

      for(int j = indexLeftParenthesis + 1; j < replaced.Length; j++) {
        if(replaced.Substring(j, 1) == "(") {
          indexLeftParenthesis = j;
        }
        else if(replaced.Substring(j, 1) == ")") {
          string expression = replaced.Substring(indexLeftParenthesis + 1, j - indexLeftParenthesis - 1);
          string newValue = mc.Evaluate(expression).ToString(Program.CultureInfo.NumberFormat);
          if(j == replaced.Length - 1) {
            replaced = replaced.Substring(0, indexLeftParenthesis) + newValue;
          }
          else {
            replaced = replaced.Substring(0, indexLeftParenthesis) + newValue + replaced.Substring(j + 1);
          }
          found = true;
          break;
        }
        else if(j == replaced.Length - 1) {
          throw new Ixrinex.GeoScout.WarningException("Missing right parenthesis in expression.");
        }
      }

      if(!found) {
        throw new Ixrinex.GeoScout.WarningException("Missing right parenthesis in expression.");
      }
    }

    // After the groups are gone, the remaining text is evaluated as a whole. A top-level
    // expression without parentheses, such as "6*3", is worked out here too.
    double d;
    try {
      d = mc.Evaluate(replaced);
    }
    catch {
      throw new Ixrinex.GeoScout.WarningException("Project '" + replaced + "' is not a valid calculation.");
    }

    return d;
  }

  /// <summary>
  /// Shows the bottom panel with the input panel's bounds while the keyboard is up so it reserves
  /// room; any exception while reading the bounds is ignored.
  /// </summary>
  private void inputPanel1_EnabledChanged(object sender, System.EventArgs e) {
    try {
      panel2.Visible = inputPanel1.Enabled;
      panel2.Bounds = inputPanel1.Bounds;
    }
    catch {
    }
  }
}
