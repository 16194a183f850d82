using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Ixrinex.GeoScout.Forms
{
  partial class Folders
  {
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.MainMenu mainMenu;
    private System.Windows.Forms.TreeView tvwFolders;
    private Label lblCaption;
    private System.Windows.Forms.ContextMenu mnuTreeView;
    private System.Windows.Forms.ImageList imlTreeView;
    
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Windows Mobile support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Folders));
      this.mainMenu = new System.Windows.Forms.MainMenu();
      this.mnuTreeView = new System.Windows.Forms.ContextMenu();
      this.tvwFolders = new System.Windows.Forms.TreeView();
      this.lblCaption = new System.Windows.Forms.Label();
      this.imlTreeView = new System.Windows.Forms.ImageList();
      this.SuspendLayout();
      // 
      // mnuTreeView
      // 
      this.mnuTreeView.Popup += new EventHandler(this.mnuTreeView_Popup);
      // 
      // tvwFolders
      // 
      this.tvwFolders.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
      this.tvwFolders.ContextMenu = this.mnuTreeView;
      this.tvwFolders.ImageIndex = 0;
      this.tvwFolders.ImageList = this.imlTreeView;
      this.tvwFolders.Location = new System.Drawing.Point(14, 34);
      this.tvwFolders.Name = "tvwFolders";
      this.tvwFolders.SelectedImageIndex = 0;
      this.tvwFolders.Size = new System.Drawing.Size(214, 215);
      this.tvwFolders.TabIndex = 0;
      this.tvwFolders.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.tvwFolders_BeforeExpand);
      // 
      // lblCaption
      // 
      this.lblCaption.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right;
      this.lblCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
      this.lblCaption.Location = new System.Drawing.Point(14, 0);
      this.lblCaption.Name = "lblCaption";
      this.lblCaption.Size = new System.Drawing.Size(214, 31);
      this.lblCaption.Text = "To create or modify folders, tap and hold a folder.";
      // 
      // imlTreeView
      // 
      this.imlTreeView.Images.Clear();
      this.imlTreeView.Images.Add(((System.Drawing.Image)(resources.GetObject("resource"))));
      this.imlTreeView.Images.Add(((System.Drawing.Image)(resources.GetObject("resource1"))));
      // 
      // Folders
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.AutoScroll = true;
      this.ClientSize = new System.Drawing.Size(240, 268);
      this.Controls.Add(this.lblCaption);
      this.Controls.Add(this.tvwFolders);
      this.Menu = this.mainMenu;
      this.MinimizeBox = false;
      this.Name = "Folders";
      this.Text = "GeoScout Folders";
      this.Closing += new System.ComponentModel.CancelEventHandler(this.Folders_Closing);
      this.Load += new System.EventHandler(this.Folders_Load);
      this.ResumeLayout(false);

    }

    #endregion
  }
}
