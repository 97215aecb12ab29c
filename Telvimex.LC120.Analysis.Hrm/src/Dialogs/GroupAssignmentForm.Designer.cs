using System.ComponentModel;
using System.Windows.Forms;
using Telvimex.LC120.Analysis.Hrm.DataModel;
using Telvimex.LC120.Analysis.Hrm.Dialogs;
using Telvimex.LC120.Analysis.Hrm.Properties;

namespace Telvimex.LC120.Analysis.Hrm.Dialogs
{
    partial class GroupAssignmentForm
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
            this.components = new System.ComponentModel.Container();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme1 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme2 = new Telvimex.DMCore.CUI.CUIColorScheme();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GroupAssignmentForm));
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme3 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme4 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme5 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme6 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme7 = new Telvimex.DMCore.CUI.CUIColorScheme();
            this.cuiStyleProvider = new Telvimex.DMCore.CUI.CUIStyleProvider();
            this.lcGroupPanel = new Telvimex.LC120.ControlKit.LcGroupPanel();
            this.groupLookUpEdit = new Telvimex.LC120.Analysis.Hrm.Controls.GroupLookUpEdit();
            this.hrmGroupBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.meltingSelectionLabelControl = new DevExpress.XtraEditors.LabelControl();
            this.buttonPanel = new Telvimex.LC120.ControlKit.LcGroupPanel();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.cuiButtonProvider = new Telvimex.DMCore.CUI.CUIButtonProvider();
            this.lcGroupPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hrmGroupBindingSource)).BeginInit();
            this.buttonPanel.SuspendLayout();
            this.SuspendLayout();
            this.lcGroupPanel.BackColor = System.Drawing.Color.FromArgb(212, 226, 239);
            this.lcGroupPanel.BorderColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.lcGroupPanel.Controls.Add(this.groupLookUpEdit);
            this.lcGroupPanel.Controls.Add(this.meltingSelectionLabelControl);
            this.cuiStyleProvider.SetCUIColorScheme(this.lcGroupPanel, cuiColorScheme1);
            resources.ApplyResources(this.lcGroupPanel, "lcGroupPanel");
            this.lcGroupPanel.HeaderColor = System.Drawing.Color.FromArgb(228, 238, 245);
            this.lcGroupPanel.HeaderPanelHeight = 0;
            this.lcGroupPanel.Name = "lcGroupPanel";
            this.cuiStyleProvider.SetCUIColorScheme(this.groupLookUpEdit, cuiColorScheme2);
            resources.ApplyResources(this.groupLookUpEdit, "groupLookUpEdit");
            this.groupLookUpEdit.Name = "groupLookUpEdit";
            this.groupLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("groupLookUpEdit.Properties.Buttons"))))});
            this.groupLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo(resources.GetString("groupLookUpEdit.Properties.Columns"), resources.GetString("groupLookUpEdit.Properties.Columns1"), ((int)(resources.GetObject("groupLookUpEdit.Properties.Columns2"))), ((DevExpress.Utils.FormatType)(resources.GetObject("groupLookUpEdit.Properties.Columns3"))), resources.GetString("groupLookUpEdit.Properties.Columns4"), ((bool)(resources.GetObject("groupLookUpEdit.Properties.Columns5"))), ((DevExpress.Utils.HorzAlignment)(resources.GetObject("groupLookUpEdit.Properties.Columns6"))))});
            this.groupLookUpEdit.Properties.DataSource = this.hrmGroupBindingSource;
            this.groupLookUpEdit.Properties.NullText = resources.GetString("groupLookUpEdit.Properties.NullText");
            this.groupLookUpEdit.Properties.PopupFormMinSize = new System.Drawing.Size(140, 0);
            this.groupLookUpEdit.Properties.PopupSizeable = false;
            this.groupLookUpEdit.Properties.PopupWidth = 140;
            this.groupLookUpEdit.Properties.SearchMode = DevExpress.XtraEditors.Controls.SearchMode.AutoComplete;
            this.groupLookUpEdit.Properties.ShowHeader = false;
            this.groupLookUpEdit.Properties.AddGroupClick += new System.EventHandler(this.GroupLookUpEditAddGroupClick);
            this.groupLookUpEdit.Validating += new CancelEventHandler(this.GroupLookUpEditValidating);
            this.hrmGroupBindingSource.DataSource = typeof(Telvimex.LC120.Analysis.Hrm.DataModel.HrmGroup);
            resources.ApplyResources(this.meltingSelectionLabelControl, "meltingSelectionLabelControl");
            this.cuiStyleProvider.SetCUIColorScheme(this.meltingSelectionLabelControl, cuiColorScheme3);
            this.meltingSelectionLabelControl.Name = "meltingSelectionLabelControl";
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
            this.btnOk.Click += new System.EventHandler(this.BtnOkClick);
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.cuiButtonProvider.SetButtonKind(this.btnCancel, Telvimex.DMCore.CUI.ButtonKind.ColoredButton);
            this.cuiStyleProvider.SetCUIColorScheme(this.btnCancel, cuiColorScheme6);
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.LookAndFeel.SkinName = "CUI 30";
            this.btnCancel.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.BtnCancelClick);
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
            this.Name = "GroupAssignmentForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.lcGroupPanel.ResumeLayout(false);
            this.lcGroupPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hrmGroupBindingSource)).EndInit();
            this.buttonPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private Telvimex.DMCore.CUI.CUIStyleProvider cuiStyleProvider;
        private Telvimex.DMCore.CUI.CUIButtonProvider cuiButtonProvider;
        private Telvimex.LC120.ControlKit.LcGroupPanel lcGroupPanel;
        private DevExpress.XtraEditors.LabelControl meltingSelectionLabelControl;
        private Telvimex.LC120.ControlKit.LcGroupPanel buttonPanel;
        private DevExpress.XtraEditors.SimpleButton btnOk;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private Telvimex.LC120.Analysis.Hrm.Controls.GroupLookUpEdit groupLookUpEdit;
        private BindingSource hrmGroupBindingSource;
    }
}
