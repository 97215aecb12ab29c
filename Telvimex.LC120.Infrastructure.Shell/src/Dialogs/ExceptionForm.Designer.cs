using Telvimex.DMCore.CUI;
using Telvimex.LC120.Core;
using Telvimex.LC120.Infrastructure.Shell.Properties;

namespace Telvimex.LC120.Infrastructure.Shell.Dialogs
{
    partial class ExceptionForm
    {
        private System.Drawing.Size baseSize;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox errorPictureBox;
        private CUIButtonProvider cuiButtonProvider1;
        private CUIStyleProvider cuiStyleProvider;
        private DevExpress.XtraEditors.LabelControl exceptionPrologueLabelControl;
        private DevExpress.XtraEditors.CheckButton detailsCheckButton;
        private DevExpress.XtraEditors.SimpleButton quitSimpleButton;
        private DevExpress.XtraEditors.SimpleButton continueSimpleButton;
        private DevExpress.XtraEditors.LabelControl exceptionLabelControl;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private DevExpress.XtraEditors.MemoEdit detailsMemoEdit;
        private Telvimex.LC120.ControlKit.LcGroupPanel bottomPanel;
        private Telvimex.LC120.ControlKit.LcGroupPanel groupPanel1;
        private Telvimex.LC120.ControlKit.LcGroupPanel groupPanel2;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExceptionForm));
            this.errorPictureBox = new System.Windows.Forms.PictureBox();
            this.cuiButtonProvider1 = new global::Telvimex.DMCore.CUI.CUIButtonProvider();
            this.quitSimpleButton = new global::DevExpress.XtraEditors.SimpleButton();
            this.continueSimpleButton = new global::DevExpress.XtraEditors.SimpleButton();
            this.cuiStyleProvider = new global::Telvimex.DMCore.CUI.CUIStyleProvider();
            this.exceptionPrologueLabelControl = new global::DevExpress.XtraEditors.LabelControl();
            this.detailsCheckButton = new global::DevExpress.XtraEditors.CheckButton();
            this.bottomPanel = new global::Telvimex.LC120.ControlKit.LcGroupPanel();
            this.detailsMemoEdit = new global::DevExpress.XtraEditors.MemoEdit();
            this.groupPanel1 = new global::Telvimex.LC120.ControlKit.LcGroupPanel();
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.groupPanel2 = new global::Telvimex.LC120.ControlKit.LcGroupPanel();
            this.exceptionLabelControl = new global::DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.errorPictureBox)).BeginInit();
            this.bottomPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.detailsMemoEdit.Properties)).BeginInit();
            this.groupPanel1.SuspendLayout();
            this.tableLayoutPanel.SuspendLayout();
            this.groupPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // errorPictureBox
            // 
            resources.ApplyResources(this.errorPictureBox, "errorPictureBox");
            this.cuiStyleProvider.SetCUIColorScheme(this.errorPictureBox, new global::Telvimex.DMCore.CUI.CUIColorScheme());
            this.errorPictureBox.Image = global::Telvimex.LC120.Infrastructure.Shell.Properties.Resources.error;
            this.errorPictureBox.Name = "errorPictureBox";
            this.errorPictureBox.TabStop = false;
            // 
            // quitSimpleButton
            // 
            resources.ApplyResources(this.quitSimpleButton, "quitSimpleButton");
            this.cuiButtonProvider1.SetButtonKind(this.quitSimpleButton, global::Telvimex.DMCore.CUI.ButtonKind.Action);
            this.cuiStyleProvider.SetCUIColorScheme(this.quitSimpleButton, new global::Telvimex.DMCore.CUI.CUIColorScheme());
            this.quitSimpleButton.DialogResult = System.Windows.Forms.DialogResult.Abort;
            this.quitSimpleButton.LookAndFeel.SkinName = "CUI 30";
            this.quitSimpleButton.LookAndFeel.UseDefaultLookAndFeel = false;
            this.quitSimpleButton.Name = "quitSimpleButton";
            this.quitSimpleButton.Click += new System.EventHandler(this.QuitSimpleButton_Click);
            // 
            // continueSimpleButton
            // 
            resources.ApplyResources(this.continueSimpleButton, "continueSimpleButton");
            this.cuiButtonProvider1.SetButtonKind(this.continueSimpleButton, global::Telvimex.DMCore.CUI.ButtonKind.Action);
            this.cuiStyleProvider.SetCUIColorScheme(this.continueSimpleButton, new global::Telvimex.DMCore.CUI.CUIColorScheme());
            this.continueSimpleButton.DialogResult = System.Windows.Forms.DialogResult.Ignore;
            this.continueSimpleButton.LookAndFeel.SkinName = "CUI 30";
            this.continueSimpleButton.LookAndFeel.UseDefaultLookAndFeel = false;
            this.continueSimpleButton.Name = "continueSimpleButton";
            this.continueSimpleButton.Click += new System.EventHandler(this.ContinueSimpleButton_Click);
            // 
            // exceptionPrologueLabelControl
            // 
            resources.ApplyResources(this.exceptionPrologueLabelControl, "exceptionPrologueLabelControl");
            this.cuiStyleProvider.SetCUIColorScheme(this.exceptionPrologueLabelControl, new global::Telvimex.DMCore.CUI.CUIColorScheme());
            this.exceptionPrologueLabelControl.Name = "exceptionPrologueLabelControl";
            // 
            // detailsCheckButton
            // 
            this.cuiStyleProvider.SetCUIColorScheme(this.detailsCheckButton, new global::Telvimex.DMCore.CUI.CUIColorScheme());
            resources.ApplyResources(this.detailsCheckButton, "detailsCheckButton");
            this.detailsCheckButton.Name = "detailsCheckButton";
            this.detailsCheckButton.CheckedChanged += new System.EventHandler(this.DetailsCheckButton_CheckedChanged);
            // 
            // bottomPanel
            // 
            this.bottomPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(226)))), ((int)(((byte)(239)))));
            this.bottomPanel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.bottomPanel.Controls.Add(this.detailsMemoEdit);
            this.bottomPanel.Controls.Add(this.quitSimpleButton);
            this.bottomPanel.Controls.Add(this.detailsCheckButton);
            this.bottomPanel.Controls.Add(this.continueSimpleButton);
            this.cuiStyleProvider.SetCUIColorScheme(this.bottomPanel, new global::Telvimex.DMCore.CUI.CUIColorScheme());
            resources.ApplyResources(this.bottomPanel, "bottomPanel");
            this.bottomPanel.HeaderColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(238)))), ((int)(((byte)(245)))));
            this.bottomPanel.HeaderPanelHeight = 0;
            this.bottomPanel.Name = "bottomPanel";
            // 
            // detailsMemoEdit
            // 
            resources.ApplyResources(this.detailsMemoEdit, "detailsMemoEdit");
            this.cuiStyleProvider.SetCUIColorScheme(this.detailsMemoEdit, new global::Telvimex.DMCore.CUI.CUIColorScheme());
            this.detailsMemoEdit.Name = "detailsMemoEdit";
            this.detailsMemoEdit.Properties.ReadOnly = true;
            // 
            // groupPanel1
            // 
            this.groupPanel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(226)))), ((int)(((byte)(239)))));
            this.groupPanel1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.groupPanel1.Controls.Add(this.tableLayoutPanel);
            this.cuiStyleProvider.SetCUIColorScheme(this.groupPanel1, new global::Telvimex.DMCore.CUI.CUIColorScheme());
            resources.ApplyResources(this.groupPanel1, "groupPanel1");
            this.groupPanel1.HeaderColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(238)))), ((int)(((byte)(245)))));
            this.groupPanel1.HeaderPanelHeight = 0;
            this.groupPanel1.Name = "groupPanel1";
            // 
            // tableLayoutPanel
            // 
            resources.ApplyResources(this.tableLayoutPanel, "tableLayoutPanel");
            this.tableLayoutPanel.Controls.Add(this.exceptionPrologueLabelControl, 1, 0);
            this.tableLayoutPanel.Controls.Add(this.errorPictureBox, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.groupPanel2, 0, 1);
            this.cuiStyleProvider.SetCUIColorScheme(this.tableLayoutPanel, new global::Telvimex.DMCore.CUI.CUIColorScheme());
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            // 
            // groupPanel2
            // 
            resources.ApplyResources(this.groupPanel2, "groupPanel2");
            this.groupPanel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(226)))), ((int)(((byte)(239)))));
            this.groupPanel2.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(226)))), ((int)(((byte)(239)))));
            this.tableLayoutPanel.SetColumnSpan(this.groupPanel2, 2);
            this.groupPanel2.Controls.Add(this.exceptionLabelControl);
            this.cuiStyleProvider.SetCUIColorScheme(this.groupPanel2, new global::Telvimex.DMCore.CUI.CUIColorScheme());
            this.groupPanel2.HeaderColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(238)))), ((int)(((byte)(245)))));
            this.groupPanel2.HeaderPanelHeight = 0;
            this.groupPanel2.Name = "groupPanel2";
            // 
            // exceptionLabelControl
            // 
            resources.ApplyResources(this.exceptionLabelControl, "exceptionLabelControl");
            this.cuiStyleProvider.SetCUIColorScheme(this.exceptionLabelControl, new global::Telvimex.DMCore.CUI.CUIColorScheme());
            this.exceptionLabelControl.Name = "exceptionLabelControl";
            // 
            // ExceptionForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.bottomPanel);
            this.Controls.Add(this.groupPanel1);
            this.cuiStyleProvider.SetCUIColorScheme(this, new global::Telvimex.DMCore.CUI.CUIColorScheme());
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.LookAndFeel.SkinName = "CUI 30";
            this.LookAndFeel.UseDefaultLookAndFeel = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExceptionForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.ExceptionForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.errorPictureBox)).EndInit();
            this.bottomPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.detailsMemoEdit.Properties)).EndInit();
            this.groupPanel1.ResumeLayout(false);
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            this.groupPanel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
