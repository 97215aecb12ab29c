namespace Telvimex.LC120.Infrastructure.Shell.Dialogs
{
    using System.ComponentModel;
    using System.Windows.Forms;

    using Telvimex.DMCore.CUI;
    using Telvimex.LC120.ControlKit;
    using Telvimex.LC120.Infrastructure.Shell.Controls;
    using DevExpress.XtraEditors;

    partial class Preferences
    {
        private IContainer components = null;

        LcPanel panel1;
        LcPanel panel2;
        LcPanel panel3;
        private LcGroupPanel panelDetailContent;
        private SimpleButton btnOk;
        private SimpleButton btnCancel;

        private CUIButtonProvider cuiButtonProvider1;
        private CUIStyleProvider cuiStyleProvider;
        private DefaultDirectoryChooser defaultDirectoryChooser;
        private CreatorEmailConfigurationEditor creatorEmailEditor;


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Preferences));
            this.panel1 = new LcPanel();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.panel2 = new LcPanel();
            this.panel3 = new LcPanel();
            this.panelDetailContent = new LcGroupPanel();
            this.cuiButtonProvider1 = new CUIButtonProvider();
            this.cuiStyleProvider = new CUIStyleProvider();
            this.creatorEmailEditor = new CreatorEmailConfigurationEditor();
            this.defaultDirectoryChooser = new DefaultDirectoryChooser();
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panel2)).BeginInit();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panel3)).BeginInit();
            this.panel3.SuspendLayout();
            this.panelDetailContent.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(226)))), ((int)(((byte)(239)))));
            this.panel1.Appearance.Options.UseBackColor = true;
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Controls.Add(this.btnOk);
            this.cuiStyleProvider.SetCUIColorScheme(this.panel1, new CUIColorScheme());
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.cuiButtonProvider1.SetButtonKind(this.btnCancel, Telvimex.DMCore.CUI.ButtonKind.Ok);
            this.cuiStyleProvider.SetCUIColorScheme(this.btnCancel, new CUIColorScheme());
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.LookAndFeel.SkinName = "CUI 30";
            this.btnCancel.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnCancel.Name = "btnCancel";
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.cuiButtonProvider1.SetButtonKind(this.btnOk, Telvimex.DMCore.CUI.ButtonKind.Ok);
            this.cuiStyleProvider.SetCUIColorScheme(this.btnOk, new CUIColorScheme());
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.LookAndFeel.SkinName = "CUI 30";
            this.btnOk.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnOk.Name = "btnOk";
            // 
            // panel2
            // 
            this.panel2.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(226)))), ((int)(((byte)(239)))));
            this.panel2.Appearance.Options.UseBackColor = true;
            this.panel2.Controls.Add(this.panel3);
            this.cuiStyleProvider.SetCUIColorScheme(this.panel2, new CUIColorScheme());
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // panel3
            // 
            this.panel3.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(226)))), ((int)(((byte)(239)))));
            this.panel3.Appearance.Options.UseBackColor = true;
            this.panel3.Controls.Add(this.panelDetailContent);
            this.cuiStyleProvider.SetCUIColorScheme(this.panel3, new CUIColorScheme());
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // panelDetailContent
            // 
            this.panelDetailContent.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(195)))), ((int)(((byte)(213)))), ((int)(((byte)(233)))));
            this.panelDetailContent.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.panelDetailContent.Controls.Add(this.creatorEmailEditor);
            this.panelDetailContent.Controls.Add(this.defaultDirectoryChooser);
            this.cuiStyleProvider.SetCUIColorScheme(this.panelDetailContent, new CUIColorScheme());
            resources.ApplyResources(this.panelDetailContent, "panelDetailContent");
            this.panelDetailContent.HeaderColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(247)))), ((int)(((byte)(250)))));
            this.panelDetailContent.HeaderPanelHeight = 0;
            this.panelDetailContent.Name = "panelDetailContent";
            // 
            // creatorEmailEditor
            // 
            this.cuiStyleProvider.SetCUIColorScheme(this.creatorEmailEditor, new CUIColorScheme());
            resources.ApplyResources(this.creatorEmailEditor, "creatorEmailEditor");
            this.creatorEmailEditor.LookAndFeel.SkinName = "CUI 30";
            this.creatorEmailEditor.LookAndFeel.UseDefaultLookAndFeel = false;
            this.creatorEmailEditor.Name = "creatorEmailEditor";
            // 
            // defaultDirectoryChooser
            // 
            this.defaultDirectoryChooser.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(195)))), ((int)(((byte)(213)))), ((int)(((byte)(233)))));
            this.defaultDirectoryChooser.Appearance.Options.UseBackColor = true;
            this.cuiStyleProvider.SetCUIColorScheme(this.defaultDirectoryChooser, new CUIColorScheme());
            resources.ApplyResources(this.defaultDirectoryChooser, "defaultDirectoryChooser");
            this.defaultDirectoryChooser.LookAndFeel.SkinName = "CUI 30";
            this.defaultDirectoryChooser.LookAndFeel.UseDefaultLookAndFeel = false;
            this.defaultDirectoryChooser.Name = "defaultDirectoryChooser";
            // 
            // Preferences
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.cuiStyleProvider.SetCUIColorScheme(this, new Telvimex.DMCore.CUI.CUIColorScheme());
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.LookAndFeel.SkinName = "CUI 30";
            this.LookAndFeel.UseDefaultLookAndFeel = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Preferences";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panel2)).EndInit();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panel3)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panelDetailContent.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
