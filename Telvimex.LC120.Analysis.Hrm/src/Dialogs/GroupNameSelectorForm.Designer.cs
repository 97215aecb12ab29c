using System.Windows.Forms;
using Telvimex.LC120.Analysis.Hrm.DataModel;
using Telvimex.LC120.Analysis.Hrm.Dialogs;
using HrmSR = Telvimex.LC120.Analysis.Hrm.Properties.Resources;

namespace Telvimex.LC120.Analysis.Hrm.Dialogs
{
    partial class GroupNameSelectorForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme1 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme2 = new Telvimex.DMCore.CUI.CUIColorScheme();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GroupNameSelectorForm));
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme3 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme4 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme5 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme6 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme7 = new Telvimex.DMCore.CUI.CUIColorScheme();
            this.cuiStyleProvider = new Telvimex.DMCore.CUI.CUIStyleProvider();
            this.lcGroupPanel = new Telvimex.LC120.ControlKit.LcGroupPanel();
            this.groupNameTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.groupNameLabelControl = new DevExpress.XtraEditors.LabelControl();
            this.buttonPanel = new Telvimex.LC120.ControlKit.LcGroupPanel();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.cuiButtonProvider = new Telvimex.DMCore.CUI.CUIButtonProvider();
            this.lcGroupPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupNameTextEdit.Properties)).BeginInit();
            this.buttonPanel.SuspendLayout();
            this.SuspendLayout();
            this.lcGroupPanel.BackColor = System.Drawing.Color.FromArgb(212, 226, 239);
            this.lcGroupPanel.BorderColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.lcGroupPanel.Controls.Add(this.groupNameTextEdit);
            this.lcGroupPanel.Controls.Add(this.groupNameLabelControl);
            this.cuiStyleProvider.SetCUIColorScheme(this.lcGroupPanel, cuiColorScheme1);
            resources.ApplyResources(this.lcGroupPanel, "lcGroupPanel");
            this.lcGroupPanel.HeaderColor = System.Drawing.Color.FromArgb(228, 238, 245);
            this.lcGroupPanel.HeaderPanelHeight = 0;
            this.lcGroupPanel.Name = "lcGroupPanel";
            this.cuiStyleProvider.SetCUIColorScheme(this.groupNameTextEdit, cuiColorScheme2);
            resources.ApplyResources(this.groupNameTextEdit, "groupNameTextEdit");
            this.groupNameTextEdit.Name = "groupNameTextEdit";
            this.groupNameTextEdit.Properties.MaxLength = 128;
            this.groupNameTextEdit.Validating += new System.ComponentModel.CancelEventHandler(this.GroupNameTextEditValidating);
            resources.ApplyResources(this.groupNameLabelControl, "groupNameLabelControl");
            this.cuiStyleProvider.SetCUIColorScheme(this.groupNameLabelControl, cuiColorScheme3);
            this.groupNameLabelControl.Name = "groupNameLabelControl";
            this.buttonPanel.BackColor = System.Drawing.Color.FromArgb(212, 226, 239);
            this.buttonPanel.BorderColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.buttonPanel.Controls.Add(this.btnOk);
            this.buttonPanel.Controls.Add(this.btnCancel);
            this.cuiStyleProvider.SetCUIColorScheme(this.buttonPanel, cuiColorScheme4);
            resources.ApplyResources(this.buttonPanel, "buttonPanel");
            this.buttonPanel.HeaderColor = System.Drawing.Color.FromArgb(228, 238, 245);
            this.buttonPanel.HeaderPanelHeight = 0;
            this.buttonPanel.Name = "buttonPanel";
            resources.ApplyResources(this.btnOk, "btnOk");
            this.cuiButtonProvider.SetButtonKind(this.btnOk, Telvimex.DMCore.CUI.ButtonKind.ColoredButton);
            this.cuiStyleProvider.SetCUIColorScheme(this.btnOk, cuiColorScheme5);
            this.btnOk.LookAndFeel.SkinName = "CUI 30";
            this.btnOk.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnOk.Name = "btnOk";
            this.btnOk.Click += new System.EventHandler(this.BtnOk_Click);
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.cuiButtonProvider.SetButtonKind(this.btnCancel, Telvimex.DMCore.CUI.ButtonKind.ColoredButton);
            this.cuiStyleProvider.SetCUIColorScheme(this.btnCancel, cuiColorScheme6);
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.LookAndFeel.SkinName = "CUI 30";
            this.btnCancel.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.lcGroupPanel);
            this.Controls.Add(this.buttonPanel);
            this.cuiStyleProvider.SetCUIColorScheme(this, cuiColorScheme7);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GroupNameSelectorForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.GroupNameSelectorForm_Load);
            this.lcGroupPanel.ResumeLayout(false);
            this.lcGroupPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupNameTextEdit.Properties)).EndInit();
            this.buttonPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private Telvimex.DMCore.CUI.CUIStyleProvider cuiStyleProvider;
        private Telvimex.DMCore.CUI.CUIButtonProvider cuiButtonProvider;
        private Telvimex.LC120.ControlKit.LcGroupPanel lcGroupPanel;
        private DevExpress.XtraEditors.TextEdit groupNameTextEdit;
        private DevExpress.XtraEditors.LabelControl groupNameLabelControl;
        private Telvimex.LC120.ControlKit.LcGroupPanel buttonPanel;
        private DevExpress.XtraEditors.SimpleButton btnOk;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
    }
}
