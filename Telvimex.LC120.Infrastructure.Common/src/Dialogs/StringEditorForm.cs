/*
 * Shows a small modal text editor whose OK and Cancel buttons report the user's choice through
 * DialogResult. Callers set Content, and optionally MaxLength, then show the form and read Content
 * back after OK. Both properties read and write the memo editor directly, so they work only after
 * the constructor's InitializeComponent has created it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Telvimex.LC120.Infrastructure.Common.Dialogs
{
    public class StringEditorForm : DevExpress.XtraEditors.XtraForm
    {
        private System.ComponentModel.IContainer components;
        private Telvimex.DMCore.CUI.CUIStyleProvider cuiStyleProvider;
        private DevExpress.XtraEditors.MemoEdit contentMemoEdit;
        private DevExpress.XtraEditors.SimpleButton btnOk;
        private Telvimex.DMCore.CUI.CUIButtonProvider cuiButtonProvider;
        private Telvimex.DMCore.CUI.GroupPanel contentPanel;
        private Telvimex.DMCore.CUI.GroupPanel buttonPanel;
        private DevExpress.XtraEditors.SimpleButton btnCancel;

        public string Content
        {
            get { return contentMemoEdit.Text; }
            set { contentMemoEdit.Text = value; }
        }

        public int MaxLength
        {
            get { return contentMemoEdit.Properties.MaxLength; }
            set { contentMemoEdit.Properties.MaxLength = value; }
        }

        public StringEditorForm()
        {
            InitializeComponent();
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void BtnOk_Click(object sender, EventArgs e)
        {
            // The button's DialogResult is OK, so the caller sees OK after this close. Cancel
            // works the same way with DialogResult.Cancel.
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so it stays null here and only the
            // base disposal runs.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            Telvimex.DMCore.CUI.CUIColorScheme memoColorScheme = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme okColorScheme = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme contentPanelColorScheme = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme buttonPanelColorScheme = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cancelColorScheme = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme formColorScheme = new Telvimex.DMCore.CUI.CUIColorScheme();
            this.cuiStyleProvider = new Telvimex.DMCore.CUI.CUIStyleProvider();
            this.contentMemoEdit = new DevExpress.XtraEditors.MemoEdit();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.contentPanel = new Telvimex.LC120.ControlKit.LcGroupPanel();
            this.buttonPanel = new Telvimex.LC120.ControlKit.LcGroupPanel();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.cuiButtonProvider = new Telvimex.DMCore.CUI.CUIButtonProvider();
            ((System.ComponentModel.ISupportInitialize)(this.contentMemoEdit.Properties)).BeginInit();
            this.contentPanel.SuspendLayout();
            this.buttonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // contentMemoEdit
            // 
            this.cuiStyleProvider.SetCUIColorScheme(this.contentMemoEdit, memoColorScheme);
            this.contentMemoEdit.Dock = DockStyle.Fill;
            this.contentMemoEdit.Location = new Point(12, 12);
            this.contentMemoEdit.Name = "contentMemoEdit";
            this.contentMemoEdit.Size = new Size(331, 181);
            this.contentMemoEdit.TabIndex = 0;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.cuiButtonProvider.SetButtonKind(this.btnOk, Telvimex.DMCore.CUI.ButtonKind.Normal);
            this.cuiStyleProvider.SetCUIColorScheme(this.btnOk, okColorScheme);
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Location = new Point(185, 6);
            this.btnOk.LookAndFeel.SkinName = "CUI 30";
            this.btnOk.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnOk.Margin = new Padding(3, 0, 3, 0);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(76, 25);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "OK";
            this.btnOk.Click += new EventHandler(this.BtnOk_Click);
            // 
            // contentPanel
            // 
            this.contentPanel.AutoScroll = true;
            this.contentPanel.BackColor = Color.FromArgb(212, 226, 239);
            this.contentPanel.BorderColor = Color.FromArgb(250, 250, 250);
            this.contentPanel.Controls.Add(this.contentMemoEdit);
            this.cuiStyleProvider.SetCUIColorScheme(this.contentPanel, contentPanelColorScheme);
            this.contentPanel.Dock = DockStyle.Fill;
            this.contentPanel.HeaderColor = Color.FromArgb(228, 238, 245);
            this.contentPanel.HeaderPanelHeight = 0;
            this.contentPanel.Location = new Point(0, 0);
            this.contentPanel.Name = "contentPanel";
            this.contentPanel.Padding = new Padding(12);
            this.contentPanel.Size = new Size(355, 205);
            this.contentPanel.TabIndex = 0;
            // 
            // buttonPanel
            // 
            this.buttonPanel.BackColor = Color.FromArgb(212, 226, 239);
            this.buttonPanel.BorderColor = Color.FromArgb(250, 250, 250);
            this.buttonPanel.Controls.Add(this.btnOk);
            this.buttonPanel.Controls.Add(this.btnCancel);
            this.cuiStyleProvider.SetCUIColorScheme(this.buttonPanel, buttonPanelColorScheme);
            this.buttonPanel.Dock = DockStyle.Bottom;
            this.buttonPanel.HeaderColor = Color.FromArgb(228, 238, 245);
            this.buttonPanel.HeaderPanelHeight = 0;
            this.buttonPanel.Location = new Point(0, 205);
            this.buttonPanel.Name = "buttonPanel";
            this.buttonPanel.Padding = new Padding(12, 6, 12, 1);
            this.buttonPanel.Size = new Size(355, 40);
            this.buttonPanel.TabIndex = 1;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.cuiButtonProvider.SetButtonKind(this.btnCancel, Telvimex.DMCore.CUI.ButtonKind.Normal);
            this.cuiStyleProvider.SetCUIColorScheme(this.btnCancel, cancelColorScheme);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(267, 6);
            this.btnCancel.LookAndFeel.SkinName = "CUI 30";
            this.btnCancel.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnCancel.Margin = new Padding(3, 0, 3, 0);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(76, 25);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new EventHandler(this.BtnCancel_Click);
            // 
            // StringEditorForm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(355, 245);
            this.Controls.Add(this.contentPanel);
            this.Controls.Add(this.buttonPanel);
            this.cuiStyleProvider.SetCUIColorScheme(this, formColorScheme);
            this.LookAndFeel.SkinName = "CUI 30";
            this.LookAndFeel.UseDefaultLookAndFeel = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(200, 100);
            this.Name = "StringEditorForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "String Editor";
            ((System.ComponentModel.ISupportInitialize)(this.contentMemoEdit.Properties)).EndInit();
            this.contentPanel.ResumeLayout(false);
            this.buttonPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
