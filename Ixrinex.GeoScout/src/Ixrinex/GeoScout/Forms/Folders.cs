/*
 * Lets the user browse, create, rename, move and delete folders beneath Settings.DataFolder, then
 * choose one as the current folder. The tree loads lazily: a node whose folder has subfolders gets
 * one placeholder child tagged "dummy", and tvwFolders_BeforeExpand replaces it with the real
 * subfolders on first expand. Each real node's Tag holds its full path, so disk operations read
 * paths from tags and must keep them in step after a rename or move. Moving a folder takes two
 * steps: Prune remembers a node, then Graft moves it under the node selected later. On closing,
 * the selection becomes Settings.CurrentFolder, and DialogResult reports whether anything changed.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Brarira.Framework.CE;

namespace Ixrinex.GeoScout.Forms
{
  public partial class Folders : Form
  {
    /// <summary>
    /// Node chosen by Prune and waiting for Graft. It is cleared after a graft, or when that node
    /// or one of its ancestors is deleted.
    /// </summary>
    private TreeNode _pruneNode;
    /// <summary>
    /// Set by every disk change and by any change of current folder. It decides the DialogResult
    /// returned on closing.
    /// </summary>
    private bool _isChanged;
    
    public Folders()
    {
      InitializeComponent();
      // Replaces the tree's font with a 7-point one after the designer setup.
      tvwFolders.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular);
    }

    #region Event handlers
    
    private void Folders_Load(object sender, EventArgs e)
    {
      BuildTree();
    }

    private void mnuTreeView_Popup(object sender, EventArgs e)
    {
      if (tvwFolders.SelectedNode == null) return;
      
      // The menu is rebuilt on every popup, so its items always match the node selected now.
      mnuTreeView.MenuItems.Clear();
      
      MenuItem mnuItem = new MenuItem();
      mnuItem.Text = "New folder...";
      mnuItem.Click += new EventHandler(treeViewMenuItem_New);
      mnuTreeView.MenuItems.Add(mnuItem);
      
      // The root node has no parent. It can only get New and Graft, so the data folder itself
      // can't be renamed, pruned or deleted.
      if (tvwFolders.SelectedNode.Parent != null)
      {
        mnuItem = new MenuItem();
        mnuItem.Text = "Rename...";
        mnuItem.Click += new EventHandler(treeViewMenuItem_Rename);
        mnuTreeView.MenuItems.Add(mnuItem);
      }
      
      if (tvwFolders.SelectedNode.Parent != null)
      {
        mnuItem = new System.Windows.Forms.MenuItem();
        mnuItem.Text = "Prune";
        mnuItem.Click += new EventHandler(treeViewMenuItem_Prune);
        mnuTreeView.MenuItems.Add(mnuItem);
      }
      
      // Graft is left out when the selected node is already the pruned node's parent. The inner
      // test also leaves it out when the selected path starts with the pruned path, meaning the
      // pruned node itself or one of its descendants. Example: pruned "\Data\A" and selected
      // "\Data\A\B" gives a matching prefix, so no Graft. The length test comes first, so
      // Substring only runs when the pruned path is no longer than the selected one.
      if (_pruneNode != null && _pruneNode.Parent != tvwFolders.SelectedNode)
      {
        if (_pruneNode.Tag.ToString().Length > tvwFolders.SelectedNode.Tag.ToString().Length ||
          _pruneNode.Tag.ToString() != tvwFolders.SelectedNode.Tag.ToString().Substring(0, _pruneNode.Tag.ToString().Length))
        {
          mnuItem = new System.Windows.Forms.MenuItem();
          mnuItem.Text = "Graft";
          mnuItem.Click += new EventHandler(treeViewMenuItem_Graft);
          mnuTreeView.MenuItems.Add(mnuItem);
        }
      }
      
      if (tvwFolders.SelectedNode.Parent != null)
      {
        mnuItem = new System.Windows.Forms.MenuItem();
        mnuItem.Text = "Delete";
        mnuItem.Click += new EventHandler(treeViewMenuItem_Delete);
        mnuTreeView.MenuItems.Add(mnuItem);
      }
    }
    
    private void treeViewMenuItem_New(object sender, EventArgs e)
    {
      using (InputBox inputBox = new InputBox())
      {
        if (inputBox.ShowDialog("Folder name") == DialogResult.Cancel) return;
        
        string newPath = Path.Combine(tvwFolders.SelectedNode.Tag.ToString(), inputBox.Value);
        if (Directory.Exists(newPath))
        {
          MessageBox.Show("A folder already exists with this name.", Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
          return;
        }
        
        Cursor.Current = Cursors.WaitCursor;
        
        _isChanged = true;
        Directory.CreateDirectory(newPath);
        
        // Populate node before adding, in case folder has sub folders
        if (tvwFolders.SelectedNode.Nodes.Count == 1 && tvwFolders.SelectedNode.Nodes[0].Tag.ToString() == "dummy")
        {
          tvwFolders_BeforeExpand(this, new System.Windows.Forms.TreeViewCancelEventArgs(tvwFolders.SelectedNode, false, System.Windows.Forms.TreeViewAction.Expand));
          tvwFolders.SelectedNode.Expand();
          Cursor.Current = Cursors.Default;
          return;
        }
        
        // The node is appended at the end rather than in sorted position.
        TreeNode newNode = tvwFolders.SelectedNode.Nodes.Add(inputBox.Value);
        newNode.Tag = newPath;
        newNode.ImageIndex = 0;
        newNode.SelectedImageIndex = 1;
        
        Cursor.Current = Cursors.Default;
      }
    }
    
    private void treeViewMenuItem_Rename(object sender, EventArgs e)
    {
      using (InputBox inputBox = new InputBox())
      {
        if (inputBox.ShowDialog("Folder name") == DialogResult.Cancel) return;
        
        // The new path is built from the parent's tag, so the folder stays in the same parent and
        // only its name changes.
        string newPath = Path.Combine(tvwFolders.SelectedNode.Parent.Tag.ToString(), inputBox.Value);
        if (Directory.Exists(newPath))
        {
          MessageBox.Show("A folder already exists with this name.", Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
          return;
        }
        
        Cursor.Current = Cursors.WaitCursor;
        
        _isChanged = true;
        Directory.Move(tvwFolders.SelectedNode.Tag.ToString(), newPath);
        
        tvwFolders.SelectedNode.Text = inputBox.Value;
        tvwFolders.SelectedNode.Tag = newPath;
        // Descendant tags still hold the old path prefix. They are rebuilt from the renamed node's
        // new tag.
        UpdateChildTags(tvwFolders.SelectedNode);
        
        Cursor.Current = Cursors.Default;
      }
    }
    
    private void treeViewMenuItem_Prune(object sender, EventArgs e)
    {
      // Nothing moves on disk yet. The node is only remembered until Graft is chosen on a target.
      _pruneNode = tvwFolders.SelectedNode;
    }
    
    private void treeViewMenuItem_Graft(object sender, EventArgs e)
    {
      // The folder keeps its name, taken from the pruned node's text, under the selected folder.
      string newPath = Path.Combine(tvwFolders.SelectedNode.Tag.ToString(), _pruneNode.Text);
      if (Directory.Exists(newPath))
      {
        MessageBox.Show("A folder already exists with this name.", Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
        return;
      }
      
      Cursor.Current = Cursors.WaitCursor;
      
      _isChanged = true;
      Directory.Move(_pruneNode.Tag.ToString(), newPath);
      
      // The tag must hold the new path, because lazily loaded children and later operations read
      // paths from it. Descendant nodes that are already loaded have their tags updated to match.
      _pruneNode.Tag = newPath;
      UpdateChildTags(_pruneNode);
      _pruneNode.Remove();
      tvwFolders.SelectedNode.Nodes.Add(_pruneNode);
      
      _pruneNode = null;
      
      Cursor.Current = Cursors.Default;
    }
    
    private void treeViewMenuItem_Delete(object sender, EventArgs e)
    {
      string caption = "Are you sure you want to delete the selected folder and all contents?";
      if (MessageBox.Show(caption, Program.Title, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Cancel) return;
      
      Cursor.Current = Cursors.WaitCursor;

      _isChanged = true;
      // Any exception from the recursive delete is ignored, and the node is still removed from the
      // tree.
      try
      {
        Directory.Delete(tvwFolders.SelectedNode.Tag.ToString(), true);
      }
      catch
      {
      }
      // Walks up from the pruned node through its ancestors. If the deleted node is the pruned
      // node or one of its ancestors, the pending prune is dropped, because that node leaves the
      // tree.
      for (TreeNode node = _pruneNode; node != null; node = node.Parent)
        if (node == tvwFolders.SelectedNode) _pruneNode = null;
      tvwFolders.SelectedNode.Remove();

      Cursor.Current = Cursors.Default;
    }
    
    /// <summary>
    /// Runs both as the tree's event handler and as a direct call from BuildTree, New and
    /// SelectCurrentFolder, so loading a branch on demand lives in one place. Nodes that are
    /// already loaded, or have no placeholder, are left untouched.
    /// </summary>
    private void tvwFolders_BeforeExpand(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
    {
      // Intercept first expand event and replace dummy node with sub-directories
      if (e.Node.Nodes.Count == 1 && e.Node.Nodes[0].Tag.ToString() == "dummy")
      {
        Cursor.Current = Cursors.WaitCursor;
        
        tvwFolders.BeginUpdate();
        e.Node.Nodes.Clear();
        string[] subDirs = Directory.GetDirectories(e.Node.Tag.ToString());
        Array.Sort(subDirs);
        foreach (string subDir in subDirs)
        {
          // The display name is the text after the last backslash. For example, "\Data\Trips"
          // gives "Trips".
          TreeNode newNode = e.Node.Nodes.Add(subDir.Substring(subDir.LastIndexOf(@"\") + 1));
          newNode.Tag = subDir;
          newNode.ImageIndex = 0;
          newNode.SelectedImageIndex = 1;
          
          // Add dummy sub-folder
          if (Directory.GetDirectories(subDir).Length > 0)
          {
            TreeNode dummyNode = new TreeNode();
            dummyNode.Tag = "dummy";
            newNode.Nodes.Add(dummyNode);
          }
        }
        tvwFolders.EndUpdate();
        
        Cursor.Current = Cursors.Default;
      }
    }
    
    #endregion
    
    #region Support methods

    /// <summary>
    /// Called on Load. It creates "Root" for Settings.DataFolder, loads its first level at once and
    /// expands it, then searches down to the stored current folder when there is one.
    /// </summary>
    private void BuildTree()
    {
      tvwFolders.BeginUpdate();
      tvwFolders.Nodes.Clear();
      
      TreeNode rootNode = tvwFolders.Nodes.Add("Root");
      rootNode.Tag = Settings.DataFolder;
      rootNode.ImageIndex = 0;
      rootNode.SelectedImageIndex = 1;
      
      TreeNode dummyNode = new TreeNode();
      dummyNode.Tag = "dummy";
      rootNode.Nodes.Add(dummyNode);
      
      // Populate root node
      tvwFolders_BeforeExpand(this, new System.Windows.Forms.TreeViewCancelEventArgs(rootNode, false, System.Windows.Forms.TreeViewAction.Expand));
      
      // Expand root node
      rootNode.Expand();
      
      // Select current folder
      if (Settings.CurrentFolder != string.Empty) SelectCurrentFolder(rootNode);
          
      tvwFolders.EndUpdate();
      tvwFolders.Focus();
    }

    /// <summary>
    /// Recursively sets each loaded descendant's tag to its parent's tag combined with its own
    /// text. Placeholder nodes keep their "dummy" tag, so lazy loading still works after a rename
    /// or graft.
    /// </summary>
    private void UpdateChildTags(TreeNode node)
    {
      foreach (TreeNode child in node.Nodes)
      {
        if (child.Tag.ToString() == "dummy") continue;
        child.Tag = Path.Combine(node.Tag.ToString(), child.Text);
        UpdateChildTags(child);
      }
    }

    /// <summary>
    /// This descends by path prefix, loading each matching branch as it goes, until a node's tag
    /// equals the current folder exactly. A prefix match must end at a path separator, so a sibling
    /// whose name begins with the target's name is skipped. The search stops at the first match.
    /// </summary>
    private void SelectCurrentFolder(TreeNode node)
    {
      foreach (TreeNode subNode in node.Nodes)
      {
        if (Settings.CurrentFolder == subNode.Tag.ToString() || Settings.CurrentFolder.StartsWith(subNode.Tag.ToString() + @"\"))
        {
          if (Settings.CurrentFolder == subNode.Tag.ToString())
          {
            tvwFolders.SelectedNode = subNode;
            break;
          }
          else
          {
            // Populate node
            if (subNode.Nodes.Count == 1 && subNode.Nodes[0].Tag.ToString() == "dummy")
            {
              tvwFolders_BeforeExpand(this, new System.Windows.Forms.TreeViewCancelEventArgs(subNode, false, System.Windows.Forms.TreeViewAction.Expand));
              subNode.Expand();
            }

            SelectCurrentFolder(subNode);
            break;
          }
        }
      }
    }
    
    /// <summary>
    /// A selection that differs from the stored current folder counts as a change. With no
    /// selection, the current folder is reset to the data folder and also counts as a change.
    /// </summary>
    private void Folders_Closing(object sender, CancelEventArgs e)
    {
      if (tvwFolders.SelectedNode != null)
      {
        if (Settings.CurrentFolder != tvwFolders.SelectedNode.Tag.ToString())
        {
          _isChanged = true;
          Settings.CurrentFolder = tvwFolders.SelectedNode.Tag.ToString();
        }
      }
      else
      {
        _isChanged = true;
        Settings.CurrentFolder = Settings.DataFolder;
      }
      
      DialogResult = _isChanged ? DialogResult.OK : DialogResult.Cancel;
    }

    #endregion
  }
}
