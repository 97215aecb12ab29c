using System;
using System.ComponentModel;
using System.Text;
using DevExpress.XtraEditors;

namespace Telvimex.LC120.Infrastructure.Shell.Controls
{
    public partial class DefaultDirectoryChooser
    {
        private DevExpress.XtraEditors.CheckEdit chckEditRememberLastDirectory;
        private DevExpress.XtraEditors.LabelControl lblRememberLastDirectory;
        private DevExpress.XtraEditors.SimpleButton btnExperimentDirectory;
        private DevExpress.XtraEditors.TextEdit textEditExperimentDirectory;
        private DevExpress.XtraEditors.LabelControl lblExperimentDirectoryTitle;
        private Telvimex.DMCore.CUI.CUIStyleProvider cuiStyleProvider;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
        private Telvimex.LC120.ControlKit.LcGroupPanel grpPnlExperiments;
        private Telvimex.LC120.ControlKit.LcGroupPanel grpPnlAutomatedModeExport;
        private DevExpress.XtraEditors.TextEdit textEditNetworkSharePath;
        private DevExpress.XtraEditors.CheckEdit chckEditShowExportAsIcon;
        private DevExpress.XtraEditors.LabelControl lblNetworkShare;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.SimpleButton btnNetoworkShareDirectory;

        #region Designer

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme1 = new Telvimex.DMCore.CUI.CUIColorScheme();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DefaultDirectoryChooser));
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme2 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme3 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme4 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme5 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme6 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme7 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme8 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme9 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme10 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme11 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme12 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme13 = new Telvimex.DMCore.CUI.CUIColorScheme();
            this.chckEditRememberLastDirectory = new DevExpress.XtraEditors.CheckEdit();
            this.lblRememberLastDirectory = new DevExpress.XtraEditors.LabelControl();
            this.btnExperimentDirectory = new DevExpress.XtraEditors.SimpleButton();
            this.textEditExperimentDirectory = new DevExpress.XtraEditors.TextEdit();
            this.lblExperimentDirectoryTitle = new DevExpress.XtraEditors.LabelControl();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.cuiStyleProvider = new Telvimex.DMCore.CUI.CUIStyleProvider();
            this.grpPnlExperiments = new Telvimex.LC120.ControlKit.LcGroupPanel();
            this.grpPnlAutomatedModeExport = new Telvimex.LC120.ControlKit.LcGroupPanel();
            this.textEditNetworkSharePath = new DevExpress.XtraEditors.TextEdit();
            this.chckEditShowExportAsIcon = new DevExpress.XtraEditors.CheckEdit();
            this.lblNetworkShare = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.btnNetoworkShareDirectory = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.chckEditRememberLastDirectory.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditExperimentDirectory.Properties)).BeginInit();
            this.grpPnlExperiments.SuspendLayout();
            this.grpPnlAutomatedModeExport.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEditNetworkSharePath.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chckEditShowExportAsIcon.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // chckEditRememberLastDirectory
            // 
            this.cuiStyleProvider.SetCUIColorScheme(this.chckEditRememberLastDirectory, cuiColorScheme1);
            resources.ApplyResources(this.chckEditRememberLastDirectory, "chckEditRememberLastDirectory");
            this.chckEditRememberLastDirectory.Name = "chckEditRememberLastDirectory";
            this.chckEditRememberLastDirectory.Properties.Caption = resources.GetString("chckEditRememberLastDirectory.Properties.Caption");
            // 
            // lblRememberLastDirectory
            // 
            this.cuiStyleProvider.SetCUIColorScheme(this.lblRememberLastDirectory, cuiColorScheme2);
            resources.ApplyResources(this.lblRememberLastDirectory, "lblRememberLastDirectory");
            this.lblRememberLastDirectory.Name = "lblRememberLastDirectory";
            // 
            // btnExperimentDirectory
            // 
            resources.ApplyResources(this.btnExperimentDirectory, "btnExperimentDirectory");
            this.cuiStyleProvider.SetCUIColorScheme(this.btnExperimentDirectory, cuiColorScheme3);
            this.btnExperimentDirectory.Name = "btnExperimentDirectory";
            this.btnExperimentDirectory.Click += new System.EventHandler(this.BtnExperimentDirectoryClick);
            // 
            // textEditExperimentDirectory
            // 
            resources.ApplyResources(this.textEditExperimentDirectory, "textEditExperimentDirectory");
            this.cuiStyleProvider.SetCUIColorScheme(this.textEditExperimentDirectory, cuiColorScheme4);
            this.textEditExperimentDirectory.Name = "textEditExperimentDirectory";
            // 
            // lblExperimentDirectoryTitle
            // 
            this.cuiStyleProvider.SetCUIColorScheme(this.lblExperimentDirectoryTitle, cuiColorScheme5);
            resources.ApplyResources(this.lblExperimentDirectoryTitle, "lblExperimentDirectoryTitle");
            this.lblExperimentDirectoryTitle.Name = "lblExperimentDirectoryTitle";
            // 
            // grpPnlExperiments
            // 
            resources.ApplyResources(this.grpPnlExperiments, "grpPnlExperiments");
            this.grpPnlExperiments.BackColor = System.Drawing.Color.FromArgb(212, 226, 239);
            this.grpPnlExperiments.BorderColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.grpPnlExperiments.Controls.Add(this.textEditExperimentDirectory);
            this.grpPnlExperiments.Controls.Add(this.chckEditRememberLastDirectory);
            this.grpPnlExperiments.Controls.Add(this.lblExperimentDirectoryTitle);
            this.grpPnlExperiments.Controls.Add(this.lblRememberLastDirectory);
            this.grpPnlExperiments.Controls.Add(this.btnExperimentDirectory);
            cuiColorScheme6.Config = "Control.GroupLevel1";
            this.cuiStyleProvider.SetCUIColorScheme(this.grpPnlExperiments, cuiColorScheme6);
            this.grpPnlExperiments.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.grpPnlExperiments.HeaderColor = System.Drawing.Color.FromArgb(228, 238, 245);
            this.grpPnlExperiments.Name = "grpPnlExperiments";
            // 
            // grpPnlAutomatedModeExport
            // 
            resources.ApplyResources(this.grpPnlAutomatedModeExport, "grpPnlAutomatedModeExport");
            this.grpPnlAutomatedModeExport.BackColor = System.Drawing.Color.FromArgb(212, 226, 239);
            this.grpPnlAutomatedModeExport.BorderColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.grpPnlAutomatedModeExport.Controls.Add(this.textEditNetworkSharePath);
            this.grpPnlAutomatedModeExport.Controls.Add(this.chckEditShowExportAsIcon);
            this.grpPnlAutomatedModeExport.Controls.Add(this.lblNetworkShare);
            this.grpPnlAutomatedModeExport.Controls.Add(this.labelControl2);
            this.grpPnlAutomatedModeExport.Controls.Add(this.btnNetoworkShareDirectory);
            cuiColorScheme7.Config = "Control.GroupLevel1";
            this.cuiStyleProvider.SetCUIColorScheme(this.grpPnlAutomatedModeExport, cuiColorScheme7);
            this.grpPnlAutomatedModeExport.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.grpPnlAutomatedModeExport.HeaderColor = System.Drawing.Color.FromArgb(228, 238, 245);
            this.grpPnlAutomatedModeExport.Name = "grpPnlAutomatedModeExport";
            // 
            // textEditNetworkSharePath
            // 
            resources.ApplyResources(this.textEditNetworkSharePath, "textEditNetworkSharePath");
            this.cuiStyleProvider.SetCUIColorScheme(this.textEditNetworkSharePath, cuiColorScheme8);
            this.textEditNetworkSharePath.Name = "textEditNetworkSharePath";
            // 
            // chckEditShowExportAsIcon
            // 
            this.cuiStyleProvider.SetCUIColorScheme(this.chckEditShowExportAsIcon, cuiColorScheme9);
            resources.ApplyResources(this.chckEditShowExportAsIcon, "chckEditShowExportAsIcon");
            this.chckEditShowExportAsIcon.Name = "chckEditShowExportAsIcon";
            this.chckEditShowExportAsIcon.Properties.Caption = resources.GetString("chckEditShowExportAsIcon.Properties.Caption");
            // 
            // lblNetworkShare
            // 
            this.cuiStyleProvider.SetCUIColorScheme(this.lblNetworkShare, cuiColorScheme10);
            resources.ApplyResources(this.lblNetworkShare, "lblNetworkShare");
            this.lblNetworkShare.Name = "lblNetworkShare";
            // 
            // labelControl2
            // 
            this.cuiStyleProvider.SetCUIColorScheme(this.labelControl2, cuiColorScheme11);
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.labelControl2.Name = "labelControl2";
            // 
            // btnNetoworkShareDirectory
            // 
            resources.ApplyResources(this.btnNetoworkShareDirectory, "btnNetoworkShareDirectory");
            this.cuiStyleProvider.SetCUIColorScheme(this.btnNetoworkShareDirectory, cuiColorScheme12);
            this.btnNetoworkShareDirectory.Name = "btnNetoworkShareDirectory";
            this.btnNetoworkShareDirectory.Click += new System.EventHandler(this.BtnNetoworkShareDirectoryClick);
            // 
            // DefaultDirectoryChooser
            // 
            this.Appearance.BackColor = System.Drawing.Color.FromArgb(228, 238, 245);
            this.Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grpPnlAutomatedModeExport);
            this.Controls.Add(this.grpPnlExperiments);
            this.cuiStyleProvider.SetCUIColorScheme(this, cuiColorScheme13);
            this.LookAndFeel.SkinName = "CUI 30";
            this.LookAndFeel.UseDefaultLookAndFeel = false;
            this.Name = "DefaultDirectoryChooser";
            ((System.ComponentModel.ISupportInitialize)(this.chckEditRememberLastDirectory.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditExperimentDirectory.Properties)).EndInit();
            this.grpPnlExperiments.ResumeLayout(false);
            this.grpPnlExperiments.PerformLayout();
            this.grpPnlAutomatedModeExport.ResumeLayout(false);
            this.grpPnlAutomatedModeExport.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEditNetworkSharePath.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chckEditShowExportAsIcon.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
