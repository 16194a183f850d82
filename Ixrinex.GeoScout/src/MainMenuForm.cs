/*
 * Shows a modal icon list with three pages (start, recent caches, configuration) that Prepare
 * builds and the list's SelectedIndexChanged handler, wired in InitializeComponent, reads back.
 * Each tap either rebuilds the list for another page, runs a maintenance action in place and
 * closes with Cancel, or records the choice and closes with OK. Callers call ShowMenu and then
 * read GetSelectedFunction and GetSelectedCacheId. Prepare and the handler share pageMode,
 * mnuSelection and intId, and the image indices in Prepare follow the order in which the
 * constructor adds the images.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using Brarira.Framework;
using Brarira.Framework.CE;
using Brarira.Framework.Forms;
using Ixrinex.GeoScout;
using Ixrinex.Gps;
using Ixrinex.Gps.Forms;
using ProgressEventArgs = Brarira.Framework.ProgressEventArgs;
using Exception = System.Exception;
using ProgressEventHandler = Brarira.Framework.ProgressEventHandler;

/// <summary>
/// Menu form for selecting a function or a cache.
/// </summary>
public sealed partial class MainMenuForm : Form
{
  #region " Constructor/destructor "

  public MainMenuForm()
  {
    //
    // Required for Windows Form Designer support
    //
    InitializeComponent();
    // The designer's 32x32 size is scaled by AutoScaleDimensions (96 dpi) so the icons match the
    // screen's DPI; it is set before any image is added.
    menuImages.ImageSize = Brarira.Framework.CE.Program.AutoScaleSize(AutoScaleDimensions, menuImages.ImageSize);

    // ReSharper disable StringLiteralTypo
    menuImages.Images.Add((Image)Brarira.Framework.CE.Program.GetResourceImage("img-file"));
    // The order of these Add calls fixes each image's index: img-file is 0, this one 1, and so on
    // up to img-205 at 15, which are the fixed indices Prepare uses.
    menuImages.Images.Add((Image)Brarira.Framework.CE.Program.GetResourceImage("img-find"));
    menuImages.Images.Add((Image)Brarira.Framework.CE.Program.GetResourceImage("img-configure"));
    menuImages.Images.Add((Image)Brarira.Framework.CE.Program.GetResourceImage("img-help"));
    menuImages.Images.Add((Image)Brarira.Framework.CE.Program.GetResourceImage("img-cacheact"));
    menuImages.Images.Add((Image)Brarira.Framework.CE.Program.GetResourceImage("img-listall"));
    menuImages.Images.Add((Image)Brarira.Framework.CE.Program.GetResourceImage("img-sort"));
    menuImages.Images.Add((Image)Brarira.Framework.CE.Program.GetResourceImage("img-options"));
    menuImages.Images.Add((Image)Brarira.Framework.CE.Program.GetResourceImage("img-back"));
    menuImages.Images.Add((Image)Brarira.Framework.CE.Program.GetResourceImage("img-details"));
    menuImages.Images.Add((Image)Brarira.Framework.CE.Program.GetResourceImage("img-distant"));
    menuImages.Images.Add((Image)Brarira.Framework.CE.Program.GetResourceImage("img-close"));
    menuImages.Images.Add((Image)Brarira.Framework.CE.Program.GetResourceImage("img-txt"));
    menuImages.Images.Add((Image)Brarira.Framework.CE.Program.GetResourceImage("img-200"));
    // This image has index 14, where cache icons start: Prepare adds 14 to a cache's ImageIndex,
    // so ImageIndex 0 shows this image, 1 the next, and so on.
    menuImages.Images.Add((Image)Brarira.Framework.CE.Program.GetResourceImage("img-201"));
    menuImages.Images.Add((Image)Brarira.Framework.CE.Program.GetResourceImage("img-205"));
    menuImages.Images.Add((Image)Brarira.Framework.CE.Program.GetResourceImage("img-207"));
    menuImages.Images.Add((Image)Brarira.Framework.CE.Program.GetResourceImage("img-210"));
    menuImages.Images.Add((Image)Brarira.Framework.CE.Program.GetResourceImage("img-216"));
    menuImages.Images.Add((Image)Brarira.Framework.CE.Program.GetResourceImage("img-218"));
    menuImages.Images.Add((Image)Brarira.Framework.CE.Program.GetResourceImage("img-220"));
    menuImages.Images.Add((Image)Brarira.Framework.CE.Program.GetResourceImage("img-228"));
    menuImages.Images.Add((Image)Brarira.Framework.CE.Program.GetResourceImage("img-8825"));
    menuImages.Images.Add((Image)Brarira.Framework.CE.Program.GetResourceImage("img-8796"));
    menuImages.Images.Add((Image)Brarira.Framework.CE.Program.GetResourceImage("img-8774"));
    menuImages.Images.Add((Image)Brarira.Framework.CE.Program.GetResourceImage("img-8746"));
    menuImages.Images.Add((Image)Brarira.Framework.CE.Program.GetResourceImage("img-8725"));
    menuImages.Images.Add((Image)Brarira.Framework.CE.Program.GetResourceImage("img-8700"));
    menuImages.Images.Add((Image)Brarira.Framework.CE.Program.GetResourceImage("img-8676"));
    menuImages.Images.Add((Image)Brarira.Framework.CE.Program.GetResourceImage("img-8662"));
    menuImages.Images.Add((Image)Brarira.Framework.CE.Program.GetResourceImage("img-8633"));
    menuImages.Images.Add((Image)Brarira.Framework.CE.Program.GetResourceImage("img-8620"));
    // ReSharper restore StringLiteralTypo
  }
  #endregion

  #region " Attributes "
  /// <summary>
  /// The list Prepare shows: the start page, the recent caches, or the configuration entries.
  /// </summary>
  private enum MenuMode
  {
    Start,
    Recent,
    Configure
  }

  /// <summary>
  /// Holds a progress dialog only while a Configure action runs; it is null otherwise, and the
  /// Progress handler forwards to it.
  /// </summary>
  private Progress pgsProgress;
  /// <summary>
  /// Tells the selection handler how to read each item's Tag: a Function on the Start and Configure
  /// pages, an int cache id on the Recent page.
  /// </summary>
  private MenuMode pageMode;
  private Function mnuSelection;
  /// <summary>
  /// -1 means no specific cache; otherwise it is the id of the recent cache the pick refers to.
  /// </summary>
  private int intId;
  #endregion " Attributes "

  #region " Public methods "
  /// <summary>
  /// Resets the cache id before building the start page. If -1 is still set when the last-cache
  /// entry is picked, that pick stays CacheDetail (the current cache) instead of becoming a
  /// CacheRecent pick.
  /// </summary>
  public DialogResult ShowMenu()
  {
    intId = -1;
    Prepare(MenuMode.Start);
    // Blocks until the selection handler or the Back soft key sets DialogResult and closes the
    // form.
    return ShowDialog();
  }

  /// <summary>
  /// Callers should check the DialogResult first, because after a Cancel this still holds the last
  /// Start or Configure item that was tapped.
  /// </summary>
  public Function GetSelectedFunction()
  {
    return mnuSelection;
  }

  /// <summary>
  /// Stays -1 unless a cache was picked on the Recent page or the last-cache entry was filled from
  /// the recent list.
  /// </summary>
  public int GetSelectedCacheId()
  {
    return intId;
  }

  public InputPanel GetInputPanel()
  {
    return inpPanel;
  }
  #endregion " Public methods "

  #region " Private methods "
  private void MainForm_Load(object sender, EventArgs e)
  {
    Cursor.Current = Cursors.Default;
  }

  /// <summary>
  /// Mirrors the soft input panel: the bottom-docked pnlInput appears with the panel's bounds while
  /// it is enabled, so that space is reserved for it; any error here is ignored.
  /// </summary>
  private void InputPanel_EnabledChanged(object sender, EventArgs e)
  {
    try
    {
      pnlInput.Visible = inpPanel.Enabled;
      pnlInput.Bounds = inpPanel.Bounds;
    }
    catch
    {
    }
  }

  /// <summary>
  /// Prepares the next menu.
  /// </summary>
  private void Prepare(MenuMode mode)
  {
    // Set before the items are built because the handler uses it to decide what each Tag means.
    pageMode = mode;
    lvwMenu.Items.Clear();
    lvwMenu.BeginUpdate();
    ListViewItem item = null;

    switch (pageMode)
    {
      case MenuMode.Start:
        item = new ListViewItem();
        item.Text = StringResources2.GetResourceString19();
        item.Tag = Function.CacheImport;
        item.ImageIndex = 0;
        lvwMenu.Items.Add(item);

        item = new ListViewItem();
        item.Text = StringResources2.GetResourceString12();
        item.Tag = Function.CacheFilter;
        item.ImageIndex = 1;
        lvwMenu.Items.Add(item);

        // The third entry stands for the last cache: the current Program.Cache, or else the first
        // recent cache whose Cache can be read without an exception, and that cache's id goes into
        // intId.
        item = new ListViewItem();
        item.Tag = Function.CacheDetail;
        if (Ixrinex.GeoScout.Program.Cache == null)
        {
          foreach (RecentCache recent in Settings.RecentCaches)
          {
            try
            {
              Cache cache = recent.Cache;
              intId = cache.Id;
              item.Text = cache.Name;
              // A cache with ImageIndex 2, for example, shows list image 16.
              item.ImageIndex = cache.ImageIndex + 14;
              break;
            }
            catch
            {
            }
          }
        }
        else
        {
          // intId is left as it is here, so this pick stays CacheDetail when ShowMenu has reset it
          // to -1.
          item.Text = Ixrinex.GeoScout.Program.Cache.Name;
          item.ImageIndex = Ixrinex.GeoScout.Program.Cache.ImageIndex + 14;
        }
        lvwMenu.Items.Add(item);

        item = new ListViewItem();
        item.Text = StringResources2.GetResourceString16();
        item.Tag = Function.CacheRecent;
        item.ImageIndex = 2;
        lvwMenu.Items.Add(item);

        item = new ListViewItem();
        item.Text = StringResources2.GetResourceString14();
        item.Tag = Function.CacheList;
        item.ImageIndex = 3;
        lvwMenu.Items.Add(item);

        item = new ListViewItem();
        item.Text = StringResources2.GetResourceString11();
        item.Tag = Function.Map;
        item.ImageIndex = 4;
        lvwMenu.Items.Add(item);

        item = new ListViewItem();
        item.Text = StringResources2.GetResourceString24();
        item.Tag = Function.TravelBugList;
        item.ImageIndex = 5;
        lvwMenu.Items.Add(item);

        item = new ListViewItem();
        item.Text = StringResources2.GetResourceString21();
        item.Tag = Function.SendLogs;
        item.ImageIndex = 11;
        lvwMenu.Items.Add(item);

        item = new ListViewItem();
        item.Text = StringResources2.GetResourceString22();
        item.Tag = Function.Gps;
        item.ImageIndex = 6;
        lvwMenu.Items.Add(item);

        item = new ListViewItem();
        item.Text = StringResources2.GetResourceString01();
        item.Tag = Function.About;
        item.ImageIndex = 7;
        lvwMenu.Items.Add(item);

        item = new ListViewItem();
        item.Text = StringResources2.GetResourceString10();
        item.Tag = Function.Settings;
        item.ImageIndex = 9;
        lvwMenu.Items.Add(item);

        item = new ListViewItem();
        item.Text = StringResources2.GetResourceString15();
        item.Tag = Function.More;
        item.ImageIndex = 10;
        lvwMenu.Items.Add(item);
        break;

      // Tags on this page are int cache ids rather than Function values, and the handler casts
      // them that way.
      case MenuMode.Recent:
        foreach (RecentCache recent in Settings.RecentCaches)
        {
          try
          {
            item = new ListViewItem();
            item.Text = recent.Name + @" (" + recent.Code + @")";
            item.Tag = recent.Id;
            // If reading recent.Cache throws, the catch skips the Add, so that cache is left out
            // of the list.
            item.ImageIndex = recent.Cache.ImageIndex + 14;
            lvwMenu.Items.Add(item);
          }
          catch
          {
          }
        }

        item = new ListViewItem();
        item.Text = StringResources2.GetResourceString02();
        // -1 marks the back entry, so a cache whose id is -1 would be taken for Back.
        item.Tag = -1;
        item.ImageIndex = 8;
        lvwMenu.Items.Add(item);
        break;

      // The handler runs each of these entries in place and then closes the form with Cancel,
      // except Back, which rebuilds the Start page.
      case MenuMode.Configure:
        item = new ListViewItem();
        item.Text = StringResources2.GetResourceString06();
        item.Tag = Function.ConvertPosition;
        item.ImageIndex = 12;
        lvwMenu.Items.Add(item);

        item = new ListViewItem();
        item.Text = StringResources2.GetResourceString08();
        item.Tag = Function.DeleteMaps;
        item.ImageIndex = 9;
        lvwMenu.Items.Add(item);

        item = new ListViewItem();
        item.Text = StringResources2.GetResourceString09();
        item.Tag = Function.DeleteTravelBugs;
        item.ImageIndex = 9;
        lvwMenu.Items.Add(item);

        item = new ListViewItem();
        item.Text = StringResources2.GetResourceString07();
        item.Tag = Function.DeleteCaches;
        item.ImageIndex = 9;
        lvwMenu.Items.Add(item);

        item = new ListViewItem();
        item.Text = StringResources2.GetResourceString23();
        item.Tag = Function.ShrinkDatabase;
        item.ImageIndex = 13;
        lvwMenu.Items.Add(item);

        item = new ListViewItem();
        item.Text = StringResources2.GetResourceString18();
        item.Tag = Function.RunScript;
        item.ImageIndex = 14;
        lvwMenu.Items.Add(item);

        item = new ListViewItem();
        item.Text = StringResources2.GetResourceString25();
        item.Tag = Function.Manual;
        item.ImageIndex = 7;
        lvwMenu.Items.Add(item);

        item = new ListViewItem();
        item.Text = StringResources2.GetResourceString17();
        item.Tag = Function.Register;
        item.ImageIndex = 15;
        lvwMenu.Items.Add(item);

        item = new ListViewItem();
        item.Text = StringResources2.GetResourceString02();
        item.Tag = Function.Back;
        item.ImageIndex = 8;
        lvwMenu.Items.Add(item);
        break;
    }

    lvwMenu.EndUpdate();
  }

  /// <summary>
  /// The Back soft key closes the menu with Cancel whatever page is showing.
  /// </summary>
  private void mnuExit_Click(object sender, EventArgs e)
  {
    DialogResult = DialogResult.Cancel;
    Close();
  }

  private void Progress(object sender, ProgressEventArgs e)
  {
    pgsProgress.ShowProgress(e);
  }

  protected override void Dispose(bool disposing)
  {
    if (disposing && components != null)
    {
      components.Dispose();
    }
    base.Dispose(disposing);
  }
  #endregion " Private methods "

  // ReSharper disable StringLiteralTypo
  #region " Windows Form Designer generated code "
  private System.ComponentModel.IContainer components;
  private MainMenu mnu;
  private Panel pnlList;
  private Panel pnlInput;
  /// <summary>
  /// This panel is shared through GetInputPanel, and it is disabled after the log list closes and
  /// whenever this form closes.
  /// </summary>
  private InputPanel inpPanel;
  private ListView lvwMenu;
  private ImageList menuImages;
  private MenuItem mnuBack;

  /// <summary>
  /// This method also wires the selection handler. An empty selection is ignored. On Start,
  /// CacheRecent and More switch pages, About shows its dialog and clears the selection, SendLogs
  /// shows the log list and then cancels, CacheDetail becomes CacheRecent when intId is not -1, and
  /// any other entry returns OK. On Recent, -1 goes back; any other value is stored as the cache
  /// id. On Configure, delete actions show progress, ignore ActionCancelledException and report
  /// other errors. Every path that does not return ends by calling Close().
  /// </summary>
  private void InitializeComponent()
  {
    mnu = new MainMenu();
    pnlList = new Panel();
    lvwMenu = new ListView();
    components = new System.ComponentModel.Container();
    menuImages = new ImageList();
    pnlInput = new Panel();
    inpPanel = new InputPanel(components);
    mnuBack = new MenuItem();
    pnlList.SuspendLayout();
    SuspendLayout();
    // 
    // mnu
    // 
    mnu.MenuItems.Add(mnuBack);
    // 
    // pnlList
    // 
    pnlList.AutoScroll = true;
    pnlList.Controls.Add(lvwMenu);
    pnlList.Dock = DockStyle.Fill;
    pnlList.Location = new Point(0, 0);
    pnlList.Name = "pnlList";
    pnlList.Size = new Size(240, 268);
    // 
    // lvwMenu
    // 
    lvwMenu.BackColor = Color.White;
    lvwMenu.ForeColor = Color.Black;
    lvwMenu.Dock = DockStyle.Fill;
    lvwMenu.LargeImageList = menuImages;
    lvwMenu.Location = new Point(0, 0);
    lvwMenu.Name = "lvwMenu";
    lvwMenu.Size = new Size(240, 268);
    lvwMenu.TabIndex = 0;
    lvwMenu.SelectedIndexChanged += new EventHandler((sender, e) =>
    {
      if (lvwMenu.SelectedIndices.Count == 0)
      {
        return;
      }

      switch (pageMode)
      {
        #region " Start "
        case MenuMode.Start:
          mnuSelection = (Function)lvwMenu.Items[lvwMenu.SelectedIndices[0]].Tag;
          switch (mnuSelection)
          {
            // Recent
            case Function.CacheRecent:
              Cursor.Current = Cursors.WaitCursor;
              Prepare(MenuMode.Recent);
              Cursor.Current = Cursors.Default;
              return;

            // Logs
            case Function.SendLogs:
            {
              using (LogListForm form = new LogListForm())
              {
                form.ShowDialog();
                GetInputPanel().Enabled = false;
              }

              DialogResult = DialogResult.Cancel;
              break;
            }

            // About
            case Function.About:
              lvwMenu.Items[lvwMenu.SelectedIndices[0]].Selected = false;
              Brarira.Framework.CE.Program.ShowAbout(sender, e);
              return;

            // Last cache
            case Function.CacheDetail:
              if (intId != -1)
              {
                mnuSelection = Function.CacheRecent;
              }

              DialogResult = DialogResult.OK;
              break;

            // Configure
            case Function.More:
              Prepare(MenuMode.Configure);
              return;

            // Everything else
            default:
              DialogResult = DialogResult.OK;
              break;
          }
          break;
        #endregion " Start "

        #region " Recent caches "
        case MenuMode.Recent:
          int id = (int)lvwMenu.Items[lvwMenu.SelectedIndices[0]].Tag;
          if (id == -1) // Back to start
          {
            Prepare(MenuMode.Start);
            return;
          }

          intId = id;
          mnuSelection = Function.CacheRecent;
          DialogResult = DialogResult.OK;
          break;
        #endregion " Recent caches "

        #region " Configure "
        case MenuMode.Configure:
          mnuSelection = (Function)lvwMenu.Items[lvwMenu.SelectedIndices[0]].Tag;
          switch (mnuSelection)
          {
            case Function.ConvertPosition:
            {
              using (Ixrinex.Gps.Forms.Convert convert = new Ixrinex.Gps.Forms.Convert())
              {
                if (((IGps)Ixrinex.GeoScout.Program.Gps).Status == ReceiverStatus.OK)
                {
                  convert.ShowDialog(Ixrinex.GeoScout.Program.Gps.Position);
                }
                else if (Ixrinex.GeoScout.Program.Cache != null)
                {
                  convert.ShowDialog(Ixrinex.GeoScout.Program.Cache.Position);
                }
                else
                {
                  convert.ShowDialog();
                }
              }

              DialogResult = DialogResult.Cancel;
              break;
            }

            case Function.DeleteMaps:
            {
              pgsProgress = new Progress();
              pgsProgress.Show(StringResources.LookupString(-6686965), true);
              Cache cache = new Cache();
              try
              {
                cache.Progress += new ProgressEventHandler(Progress);
                int count = cache.RemoveUnusedMapTiles();
                MessageBox.Show(count.ToString() + StringResources.LookupString(-6687509), Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
              }
              catch (ActionCancelledException)
              {
              }
              catch (Exception ex)
              {
                MessageBox.Show(StringResources.LookupString(-6715234) + ex.Message, Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
              }
              finally
              {
                cache.Progress -= new ProgressEventHandler(Progress);
                pgsProgress.Stop();
                pgsProgress.Dispose();
                pgsProgress = null;
              }

              DialogResult = DialogResult.Cancel;
              break;
            }

            case Function.DeleteTravelBugs:
            {
              pgsProgress = new Progress();
              pgsProgress.Show(StringResources.LookupString(-6687522), true);
              TravelBug travelBug = new TravelBug();
              try
              {
                travelBug.Progress += new ProgressEventHandler(Progress);
                int count = travelBug.RemoveOrphans();
                MessageBox.Show(count.ToString() + StringResources.LookupString(-6687565), Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
              }
              catch (ActionCancelledException)
              {
              }
              catch (Exception ex)
              {
                MessageBox.Show(StringResources.LookupString(-6715234) + ex.Message, Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
              }
              finally
              {
                travelBug.Progress -= new ProgressEventHandler(Progress);
                pgsProgress.Stop();
                pgsProgress.Dispose();
                pgsProgress = null;
              }

              DialogResult = DialogResult.Cancel;
              break;
            }

            case Function.DeleteCaches:
            {
              if (MessageBox.Show(StringResources.LookupString(-6687587), Brarira.Framework.CE.Program.Title, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.OK)
              {
                pgsProgress = new Progress();
                pgsProgress.Show(StringResources.LookupString(-6687672), false);
                Cache cache = new Cache();
                try
                {
                  cache.Progress += new ProgressEventHandler(Progress);
                  cache.DeleteAll();
                  MessageBox.Show(StringResources.LookupString(-6687694), Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                }
                catch (ActionCancelledException)
                {
                }
                catch (Exception ex)
                {
                  MessageBox.Show(StringResources.LookupString(-6715234) + ex.Message, Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                }
                finally
                {
                  cache.Progress -= new ProgressEventHandler(Progress);
                  pgsProgress.Stop();
                  pgsProgress.Dispose();
                  pgsProgress = null;
                }

                DialogResult = DialogResult.Cancel;
              }
              break;
            }

            case Function.ShrinkDatabase:
            {
              Cursor.Current = Cursors.WaitCursor;
              Ixrinex.GeoScout.Program.ShrinkDatabase();
              Cursor.Current = Cursors.Default;

              DialogResult = DialogResult.Cancel;
              break;
            }

            case Function.RunScript:
            {
              string question = StringResources.LookupString(-6687295);
              if (MessageBox.Show(question, Brarira.Framework.CE.Program.Title, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.OK)
              {
                Ixrinex.GeoScout.Program.RunDatabaseScript();
              }

              DialogResult = DialogResult.Cancel;
              break;
            }

            case Function.Manual:
            {
              string helpFile = Path.Combine(Brarira.Framework.Program.Location, Path.GetFileNameWithoutExtension(Brarira.Framework.Program.Assembly.GetName().CodeBase)) + ".htm";
              if (!File.Exists(helpFile))
              {
                MessageBox.Show(StringResources.LookupString(-6687485), Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
              }
              else
              {
                Process process = new Process();
                process.StartInfo = new ProcessStartInfo(@"iexplore.exe", helpFile);
                process.Start();
              }

              DialogResult = DialogResult.Cancel;
              break;
            }

            case Function.Register:
            {
              Brarira.Framework.CE.Program.ShowRegister();

              DialogResult = DialogResult.Cancel;
              break;
            }

            case Function.Back:
              Prepare(MenuMode.Start);
              return;
          }
          break;
        #endregion " Configure "
      }

      Close();
    });

    //
    // menuImages
    //
    menuImages.ImageSize = new Size(32, 32);
    //
    // pnlInput
    //
    pnlInput.Dock = DockStyle.Bottom;
    pnlInput.Location = new Point(0, 268);
    pnlInput.Name = "pnlInput";
    pnlInput.Size = new Size(240, 80);
    pnlInput.Visible = false;
    //
    // inpPanel
    //
    inpPanel.EnabledChanged += new EventHandler(InputPanel_EnabledChanged);
    //
    // mnuBack
    //
    mnuBack.Text = StringResources.LookupString(-6688043);
    mnuBack.Click +=new EventHandler(mnuExit_Click);
    //
    // MainMenuForm
    //
    AutoScaleDimensions = new SizeF(96F, 96F);
    AutoScaleMode = AutoScaleMode.Dpi;
    BackColor = Color.White;
    ClientSize = new Size(240, 348);
    ControlBox = false;
    Controls.Add(pnlList);
    Controls.Add(pnlInput);
    FormBorderStyle = FormBorderStyle.FixedDialog;
    Menu = mnu;
    Name = "MainForm";
    Text = StringResources.LookupString(-6711897);
    Load += MainForm_Load;
    Closing += new System.ComponentModel.CancelEventHandler((sender, e) =>
    {
      inpPanel.Enabled = false;
    });

    pnlList.ResumeLayout(false);
    ResumeLayout(false);
  }
  #endregion " Windows Form Designer generated code "
  // ReSharper restore StringLiteralTypo
}
