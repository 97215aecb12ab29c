/*
 * Asks the user for a new name in a text box capped at 256 characters. OK and Cancel carry
 * DialogResult values and serve as the form's accept and cancel buttons, so Enter and Escape
 * choose them. The caller can prefill NewName and reads it back after OK.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Telvimex.DMCore.CUI;
using Telvimex.LC120.ControlKit;

namespace Telvimex.LC120.Analysis.Dialogs
{
    public class RenameDialog : XtraForm
    {
        IContainer components;
        private Telvimex.DMCore.CUI.CUIStyleProvider cuiStyleProvider;
        private DevExpress.XtraEditors.TextEdit tbNewName;
        private System.Windows.Forms.Label lblEnterNewName;
        private DevExpress.XtraEditors.SimpleButton btnOk;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private Telvimex.DMCore.CUI.CUIButtonProvider cuiButtonProvider1;
        private Telvimex.LC120.ControlKit.LcGroupPanel buttonPanel;
        private Telvimex.LC120.ControlKit.LcGroupPanel groupPanel1;
        private void InitializeComponent()
        {
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme1 = new Telvimex.DMCore.CUI.CUIColorScheme();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RenameDialog));
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme2 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme3 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme4 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme5 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme6 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme7 = new Telvimex.DMCore.CUI.CUIColorScheme();
            this.cuiStyleProvider = new Telvimex.DMCore.CUI.CUIStyleProvider();
            this.tbNewName = new DevExpress.XtraEditors.TextEdit();
            this.lblEnterNewName = new System.Windows.Forms.Label();
            this.buttonPanel = new Telvimex.LC120.ControlKit.LcGroupPanel();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.groupPanel1 = new Telvimex.LC120.ControlKit.LcGroupPanel();
            this.cuiButtonProvider1 = new Telvimex.DMCore.CUI.CUIButtonProvider();
            ((System.ComponentModel.ISupportInitialize)(this.tbNewName.Properties)).BeginInit();
            this.buttonPanel.SuspendLayout();
            this.groupPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbNewName
            // 
            this.cuiStyleProvider.SetCUIColorScheme(this.tbNewName, cuiColorScheme1);
            resources.ApplyResources(this.tbNewName, "tbNewName");
            this.tbNewName.Name = "tbNewName";
            this.tbNewName.Properties.Appearance.Options.UseTextOptions = true;
            this.tbNewName.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.tbNewName.Properties.LookAndFeel.SkinName = "CUI 30";
            this.tbNewName.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.tbNewName.Properties.MaxLength = 256;
            // 
            // lblEnterNewName
            // 
            resources.ApplyResources(this.lblEnterNewName, "lblEnterNewName");
            this.cuiStyleProvider.SetCUIColorScheme(this.lblEnterNewName, cuiColorScheme2);
            this.lblEnterNewName.Name = "lblEnterNewName";
            // 
            // buttonPanel
            // 
            this.buttonPanel.BackColor = System.Drawing.Color.FromArgb(255, 212, 226, 239);
            this.buttonPanel.BorderColor = System.Drawing.Color.FromArgb(255, 250, 250, 250);
            this.buttonPanel.Controls.Add(this.btnOk);
            this.buttonPanel.Controls.Add(this.btnCancel);
            this.cuiStyleProvider.SetCUIColorScheme(this.buttonPanel, cuiColorScheme3);
            resources.ApplyResources(this.buttonPanel, "buttonPanel");
            this.buttonPanel.HeaderColor = System.Drawing.Color.FromArgb(255, 228, 238, 245);
            this.buttonPanel.HeaderPanelHeight = 0;
            this.buttonPanel.Name = "buttonPanel";
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.cuiButtonProvider1.SetButtonKind(this.btnOk, Telvimex.DMCore.CUI.ButtonKind.ButtonNormal);
            this.cuiStyleProvider.SetCUIColorScheme(this.btnOk, cuiColorScheme4);
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.LookAndFeel.SkinName = "CUI 30";
            this.btnOk.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnOk.Name = "btnOk";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.cuiButtonProvider1.SetButtonKind(this.btnCancel, Telvimex.DMCore.CUI.ButtonKind.ButtonNormal);
            this.cuiStyleProvider.SetCUIColorScheme(this.btnCancel, cuiColorScheme5);
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.LookAndFeel.SkinName = "CUI 30";
            this.btnCancel.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnCancel.Name = "btnCancel";
            // 
            // groupPanel1
            // 
            this.groupPanel1.BackColor = System.Drawing.Color.FromArgb(255, 212, 226, 239);
            this.groupPanel1.BorderColor = System.Drawing.Color.FromArgb(255, 250, 250, 250);
            this.groupPanel1.Controls.Add(this.tbNewName);
            this.groupPanel1.Controls.Add(this.lblEnterNewName);
            this.cuiStyleProvider.SetCUIColorScheme(this.groupPanel1, cuiColorScheme6);
            resources.ApplyResources(this.groupPanel1, "groupPanel1");
            this.groupPanel1.HeaderColor = System.Drawing.Color.FromArgb(255, 228, 238, 245);
            this.groupPanel1.HeaderPanelHeight = 0;
            this.groupPanel1.Name = "groupPanel1";
            // 
            // RenameDialog
            // 
            this.AcceptButton = this.btnOk;
            this.Appearance.BackColor = System.Drawing.Color.FromArgb(255, 212, 226, 239);
            this.Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.groupPanel1);
            this.Controls.Add(this.buttonPanel);
            this.cuiStyleProvider.SetCUIColorScheme(this, cuiColorScheme7);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.LookAndFeel.SkinName = "CUI 30";
            this.LookAndFeel.UseDefaultLookAndFeel = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RenameDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            ((System.ComponentModel.ISupportInitialize)(this.tbNewName.Properties)).EndInit();
            this.buttonPanel.ResumeLayout(false);
            this.groupPanel1.ResumeLayout(false);
            this.groupPanel1.PerformLayout();
            this.ResumeLayout(false);
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))  
            {
                components.Dispose();
            } 
            base.Dispose(disposing);
        }


        public RenameDialog()
        {
            this.InitializeComponent();
        }
        /// <summary>
        /// Goes straight to the text box, so the value is exactly what was typed: untrimmed and
        /// possibly empty.
        /// </summary>
        public string NewName
        {
            get { return tbNewName.Text; }
            set { tbNewName.Text = value; }
        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Focuses the name box as the form loads so typing goes there first.
            tbNewName.Select();
        }
    }
}
