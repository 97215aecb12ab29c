using System.Windows.Forms;

using DevExpress.XtraEditors;
using LogicNP.FileViewControl;
using LogicNP.FolderViewControl;

namespace Telvimex.LC120.ControlKit
{
  partial class FileBrowser
  {
    System.ComponentModel.IContainer components;
    SplitContainerControl splitContainerControl1;
    FolderView folderView;
    FileView fileView;

    /// <summary>
    /// Releases the resources used by the control.
    /// </summary>
    /// <param name="disposing"><see langword="true"/> to release managed resources.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      var resources = new System.ComponentModel.ComponentResourceManager(typeof(FileBrowser));
      this.splitContainerControl1 = new SplitContainerControl();
      this.folderView = new FolderView();
      this.fileView = new FileView(this.components);
      ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
      this.splitContainerControl1.SuspendLayout();
      this.SuspendLayout();
      // 
      // splitContainerControl1
      // 
      resources.ApplyResources(this.splitContainerControl1, "splitContainerControl1");
      this.splitContainerControl1.Name = "splitContainerControl1";
      this.splitContainerControl1.Panel1.Controls.Add(this.folderView);
      this.splitContainerControl1.Panel1.MinSize = 100;
      resources.ApplyResources(this.splitContainerControl1.Panel1, "splitContainerControl1.Panel1");
      this.splitContainerControl1.Panel2.Controls.Add(this.fileView);
      resources.ApplyResources(this.splitContainerControl1.Panel2, "splitContainerControl1.Panel2");
      this.splitContainerControl1.SplitterPosition = 240;
      // 
      // folderView
      // 
      this.folderView.AllowDragDrop = false;
      this.folderView.AllowNodeRenaming = false;
      this.folderView.DefaultKeyHandling = false;
      resources.ApplyResources(this.folderView, "folderView");
      this.folderView.FileView = this.fileView;
      this.folderView.Indent = 20;
      this.folderView.Name = "folderView";
      this.folderView.ShowContextMenus = false;
      this.folderView.ShowHiddenObjects = false;
      this.folderView.ShowSpecialFolders = false;
      this.folderView.ShowUIDialogs = false;
      // 
      // fileView
      // 
      this.fileView.AllowDiveIntoFolders = false;
      this.fileView.AllowDragDrop = false;
      this.fileView.AllowFileExecution = false;
      this.fileView.AllowItemRenaming = false;
      this.fileView.DefaultKeyHandling = false;
      resources.ApplyResources(this.fileView, "fileView");
      this.fileView.Name = "fileView";
      this.fileView.ShowBackgroundMenu = false;
      this.fileView.ShowContextMenus = false;
      this.fileView.ShowFolders = false;
      this.fileView.ShowUIDialogs = false;
      this.fileView.ViewStyle = ViewStyles.Report;
      this.fileView.AfterFill += new AfterFillEventHandler(this.FileView_AfterFill);
      this.fileView.AfterSelectionChange += new AfterSelectionChangeEventHandler(this.FileView_AfterSelectionChange);
      // 
      // FileBrowser
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Controls.Add(this.splitContainerControl1);
      this.Name = "FileBrowser";
      this.Load += new System.EventHandler(this.FileBrowser_Load);
      ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
      this.splitContainerControl1.ResumeLayout(false);
      this.ResumeLayout(false);
    }
  }
}
