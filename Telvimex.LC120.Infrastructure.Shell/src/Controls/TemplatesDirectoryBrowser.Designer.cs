namespace Telvimex.LC120.Infrastructure.Shell.Controls
{
    partial class TemplatesDirectoryBrowser
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label lblHeader;
        private Telvimex.DMCore.CUI.GroupPanel buttonPanel;
        private Telvimex.DMCore.CUI.GroupPanel groupPanel1;
        private LogicNP.FileViewControl.FileView fileView1;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TemplatesDirectoryBrowser));
            this.lblHeader = new System.Windows.Forms.Label();
            this.fileView1 = new LogicNP.FileViewControl.FileView(this.components);
            this.buttonPanel = new Telvimex.LC120.ControlKit.LcGroupPanel();
            this.groupPanel1 = new Telvimex.LC120.ControlKit.LcGroupPanel();
            this.buttonPanel.SuspendLayout();
            this.groupPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblHeader
            // 
            resources.ApplyResources(this.lblHeader, "lblHeader");
            this.lblHeader.Name = "lblHeader";
            // 
            // fileView1
            // 
            this.fileView1.AllowDiveIntoFolders = false;
            this.fileView1.AllowDragDrop = false;
            this.fileView1.AllowFileExecution = false;
            this.fileView1.AllowItemRenaming = false;
            this.fileView1.AllowMultipleSelection = false;
            this.fileView1.BorderStyle = LogicNP.FileViewControl.BorderStyles._None;
            this.fileView1.ColumnHeadersClickable = false;
            this.fileView1.DefaultKeyHandling = false;
            resources.ApplyResources(this.fileView1, "fileView1");
            this.fileView1.ItemActivationStyle = LogicNP.FileViewControl.ItemActivationStyle.SubsequentClick;
            this.fileView1.Name = "fileView1";
            this.fileView1.SelectedItemHasBorder = LogicNP.FileViewControl.AutoBoolean.No;
            this.fileView1.ShowBackgroundMenu = false;
            this.fileView1.ShowContextMenus = false;
            this.fileView1.ShowFolders = false;
            this.fileView1.ShowHiddenItems = false;
            this.fileView1.ShowInfoTips = false;
            this.fileView1.ShowSpecialFolders = false;
            this.fileView1.ShowUIDialogs = false;
            this.fileView1.StartingPIDL = ((LogicNP.FileViewControl.PIDL)(resources.GetObject("fileView1.StartingPIDL")));
            this.fileView1.ViewStyle = LogicNP.FileViewControl.ViewStyles.Details;
            this.fileView1.AfterFill += new LogicNP.FileViewControl.AfterFillEventHandler(this.FileViewAfterFill);
            this.fileView1.AfterItemAdd += new LogicNP.FileViewControl.AfterItemAddEventHandler(this.FileViewAfterItemAdd);
            this.fileView1.AfterSelectionChange += new LogicNP.FileViewControl.AfterSelectionChangeEventHandler(this.FileView1AfterSelectionChange);
            // 
            // buttonPanel
            // 
            this.buttonPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(226)))), ((int)(((byte)(239)))));
            this.buttonPanel.BorderColor = System.Drawing.Color.Empty;
            this.buttonPanel.Controls.Add(this.lblHeader);
            resources.ApplyResources(this.buttonPanel, "buttonPanel");
            this.buttonPanel.HeaderColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(238)))), ((int)(((byte)(245)))));
            this.buttonPanel.HeaderPanelHeight = 0;
            this.buttonPanel.Name = "buttonPanel";
            // 
            // groupPanel1
            // 
            this.groupPanel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(226)))), ((int)(((byte)(239)))));
            this.groupPanel1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.groupPanel1.Controls.Add(this.fileView1);
            resources.ApplyResources(this.groupPanel1, "groupPanel1");
            this.groupPanel1.HeaderColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(238)))), ((int)(((byte)(245)))));
            this.groupPanel1.HeaderPanelHeight = 0;
            this.groupPanel1.Name = "groupPanel1";
            // 
            // TemplatesDirectoryBrowser
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupPanel1);
            this.Controls.Add(this.buttonPanel);
            this.Name = "TemplatesDirectoryBrowser";
            this.Load += new System.EventHandler(this.TelvimexTemplatesDirectoryBrowserLoad);
            this.buttonPanel.ResumeLayout(false);
            this.buttonPanel.PerformLayout();
            this.groupPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
