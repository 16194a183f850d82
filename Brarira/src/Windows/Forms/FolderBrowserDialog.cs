/*
 * Shows a modal tree of the device's folders, from which the user picks one with OK or Cancel.
 * Under a root node with empty text, each folder's FullPath, joined with a backslash separator,
 * reads as its real path. Children are read lazily: DisplayFolders lists a node's subfolders when
 * that node is first selected or when SelectedPath walks through it. DirectorySelected stores the
 * chosen node's path in fSelectedPath, which SelectedPath returns.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO;

namespace Brarira.Windows.Forms
{
	public class FolderBrowserDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.ImageList imageList;
		private System.Windows.Forms.TreeView fileSystemView;
		private System.Windows.Forms.Button okbutton;
		private System.Windows.Forms.Button cancelbutton;
		private string fSelectedPath;

		public FolderBrowserDialog()
		{
			InitializeComponent();
			fileSystemView.ImageIndex = 0;
			fileSystemView.SelectedImageIndex = 0;
			// Node paths must use the backslash so that FullPath matches real directory paths.
			fileSystemView.PathSeparator = @"\";
			Reset();
		}

		#region Windows Designer Generated Code
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FolderBrowserDialog));
			this.fileSystemView = new System.Windows.Forms.TreeView();
			this.imageList = new System.Windows.Forms.ImageList();
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.okbutton = new System.Windows.Forms.Button();
			this.cancelbutton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// fileSystemView
			// 
			this.fileSystemView.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.fileSystemView.ImageIndex = 0;
			this.fileSystemView.ImageList = this.imageList;
			this.fileSystemView.Location = new System.Drawing.Point(0, 0);
			this.fileSystemView.Name = "fileSystemView";
			this.fileSystemView.SelectedImageIndex = 0;
			this.fileSystemView.ShowRootLines = false;
			this.fileSystemView.Size = new System.Drawing.Size(240, 236);
			this.fileSystemView.TabIndex = 0;
			this.fileSystemView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.DirectorySelected);
			// 
			// imageList
			// 
			this.imageList.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList.Images.Clear();
			this.imageList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource"))));
			this.imageList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource1"))));
			this.imageList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource2"))));
			// 
			// okbutton
			// 
			this.okbutton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.okbutton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okbutton.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
			this.okbutton.Location = new System.Drawing.Point(84, 240);
			this.okbutton.Name = "okbutton";
			this.okbutton.Size = new System.Drawing.Size(72, 20);
			this.okbutton.TabIndex = 23;
			this.okbutton.Text = "Ok";
			// 
			// cancelbutton
			// 
			this.cancelbutton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.cancelbutton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelbutton.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
			this.cancelbutton.Location = new System.Drawing.Point(164, 240);
			this.cancelbutton.Name = "cancelbutton";
			this.cancelbutton.Size = new System.Drawing.Size(72, 20);
			this.cancelbutton.TabIndex = 24;
			this.cancelbutton.Text = "Cancel";
			// 
			// FolderBrowserDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.ControlBox = false;
			this.Controls.Add(this.okbutton);
			this.Controls.Add(this.cancelbutton);
			this.Controls.Add(this.fileSystemView);
			this.MaximizeBox = false;
			this.Menu = this.mainMenu;
			this.MinimizeBox = false;
			this.Name = "FolderBrowserDialog";
			this.Text = "Folder Browser";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The path selected in the dialog box.
		/// </summary>
		public string SelectedPath
		{
			get { return fSelectedPath; }
			set 
			{
				if (!Directory.Exists(value))
					return;

				fSelectedPath = value;

				// For "\Windows\Fonts" the parts are "", "Windows" and "Fonts"; the empty part is
				// skipped, and each other part reloads the current node's children and steps into
				// the child of that name.
				string[] pathNodes = value.Split('\\'); 
				TreeNode tn = fileSystemView.Nodes[0];
				foreach (string path in pathNodes)
				{
					if (path != String.Empty)
					{
						DisplayFolders(tn);
						foreach (TreeNode child in tn.Nodes)
						{
							if (child.Text == path)
							{
								tn = child;
								break;
							}
						}
					}
				}

				// A part with no matching child leaves tn on the deepest match, which is then
				// selected.
				fileSystemView.SelectedNode = tn;

			}
		}

		private void AddRoot()
		{
			fileSystemView.BeginUpdate();

			// add root node
			TreeNode root = fileSystemView.Nodes.Add(String.Empty);
			// Image 1 marks the root; other folders use the default image 0, or image 2 when
			// marked Temporary.
			root.ImageIndex = 1;
			root.SelectedImageIndex = 1;

			fileSystemView.EndUpdate();
		}

		private void DisplayFolders(TreeNode tn)
		{

			fileSystemView.BeginUpdate();

			// create a fully qualified path
			string parentpath;
			// The root's FullPath is empty, so it stands for the top directory "\".
			if (tn.FullPath == String.Empty)
				parentpath = @"\";
			else	
				parentpath = tn.FullPath;  

			// Clearing first lets the node be reloaded without doubling its children.
			tn.Nodes.Clear();
			foreach (string directory in Directory.GetDirectories(parentpath))
			{
				TreeNode newNode = new TreeNode();
				// Keeps only the text after the last backslash, so "\Windows\Fonts" becomes
				// "Fonts".
				newNode.Text = directory.Substring(directory.LastIndexOf(@"\") + 1, directory.Length - directory.LastIndexOf(@"\") - 1);

				DirectoryInfo di = new DirectoryInfo(directory);
				if((di.Attributes & System.IO.FileAttributes.Temporary)== System.IO.FileAttributes.Temporary)
				{
					newNode.ImageIndex = 2;
					newNode.SelectedImageIndex = 2;
				}
				tn.Nodes.Add(newNode);
			}

			fileSystemView.EndUpdate();
		}

		public void Reset()
		{
			fSelectedPath = String.Empty;
			fileSystemView.Nodes.Clear();
			AddRoot();
			DisplayFolders(fileSystemView.Nodes[0]);
			fileSystemView.Nodes[0].Expand();
		}

		private void DirectorySelected(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			if ((fileSystemView.SelectedNode.FullPath == String.Empty))
				fSelectedPath = @"\";
			else
				fSelectedPath = fileSystemView.SelectedNode.FullPath;

			// A folder without subfolders still has no children after loading, so it is read again
			// each time it is selected.
			if (fileSystemView.SelectedNode.Nodes.Count == 0)
			{
				DisplayFolders(fileSystemView.SelectedNode);
			}
		}
	}
}
