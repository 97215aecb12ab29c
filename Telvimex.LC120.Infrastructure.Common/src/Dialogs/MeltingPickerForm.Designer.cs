namespace Telvimex.LC120.Infrastructure.Common.Dialogs
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using DevExpress.XtraEditors;
    using Telvimex.DMCore.CUI;

    public partial class MeltingPickerForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;

        private LabelControl meltingSelectionLabelControl;
        private CUIStyleProvider cuiStyleProvider;
        private RadioGroup meltingsRadioGroup;
        private SimpleButton btnOk;
        private CUIButtonProvider cuiButtonProvider;
        private Telvimex.LC120.ControlKit.LcGroupPanel contentPanel;
        private Telvimex.LC120.ControlKit.LcGroupPanel buttonPanel;
        private SimpleButton cancelButton;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MeltingPickerForm));
            CUIColorScheme cuiColorScheme1 = new CUIColorScheme();
            CUIColorScheme cuiColorScheme2 = new CUIColorScheme();
            CUIColorScheme cuiColorScheme3 = new CUIColorScheme();
            CUIColorScheme cuiColorScheme4 = new CUIColorScheme();
            CUIColorScheme cuiColorScheme5 = new CUIColorScheme();
            CUIColorScheme cuiColorScheme6 = new CUIColorScheme();
            CUIColorScheme cuiColorScheme7 = new CUIColorScheme();
            this.contentPanel = new Telvimex.LC120.ControlKit.LcGroupPanel();
            this.meltingSelectionLabelControl = new LabelControl();
            this.meltingsRadioGroup = new RadioGroup();
            this.buttonPanel = new Telvimex.LC120.ControlKit.LcGroupPanel();
            this.cancelButton = new SimpleButton();
            this.btnOk = new SimpleButton();
            this.cuiButtonProvider = new CUIButtonProvider();
            this.cuiStyleProvider = new CUIStyleProvider();
            this.contentPanel.SuspendLayout();
            ((ISupportInitialize)this.meltingsRadioGroup.Properties).BeginInit();
            this.buttonPanel.SuspendLayout();
            this.SuspendLayout();

            // contentPanel
            resources.ApplyResources(this.contentPanel, "contentPanel");
            this.contentPanel.BackColor = System.Drawing.Color.FromArgb(212, 226, 239);
            this.contentPanel.BorderColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.contentPanel.Controls.Add(this.meltingSelectionLabelControl);
            this.contentPanel.Controls.Add(this.meltingsRadioGroup);
            this.cuiStyleProvider.SetCUIColorScheme(this.contentPanel, cuiColorScheme1);
            this.contentPanel.HeaderColor = System.Drawing.Color.FromArgb(228, 238, 245);
            this.contentPanel.HeaderPanelHeight = 0;
            this.contentPanel.Name = "contentPanel";

            // meltingSelectionLabelControl
            resources.ApplyResources(this.meltingSelectionLabelControl, "meltingSelectionLabelControl");
            this.cuiStyleProvider.SetCUIColorScheme(this.meltingSelectionLabelControl, cuiColorScheme2);
            this.meltingSelectionLabelControl.Name = "meltingSelectionLabelControl";

            // meltingsRadioGroup
            this.cuiStyleProvider.SetCUIColorScheme(this.meltingsRadioGroup, cuiColorScheme3);
            resources.ApplyResources(this.meltingsRadioGroup, "meltingsRadioGroup");
            this.meltingsRadioGroup.Name = "meltingsRadioGroup";
            this.meltingsRadioGroup.Properties.Appearance.BackColor = System.Drawing.Color.FromArgb(212, 226, 239);
            this.meltingsRadioGroup.Properties.Appearance.Options.UseBackColor = true;

            // buttonPanel
            this.buttonPanel.BackColor = System.Drawing.Color.FromArgb(212, 226, 239);
            this.buttonPanel.BorderColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.buttonPanel.Controls.Add(this.cancelButton);
            this.buttonPanel.Controls.Add(this.btnOk);
            this.cuiStyleProvider.SetCUIColorScheme(this.buttonPanel, cuiColorScheme4);
            resources.ApplyResources(this.buttonPanel, "buttonPanel");
            this.buttonPanel.HeaderColor = System.Drawing.Color.FromArgb(228, 238, 245);
            this.buttonPanel.HeaderPanelHeight = 0;
            this.buttonPanel.Name = "buttonPanel";

            // cancelButton
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cuiButtonProvider.SetButtonKind(this.cancelButton, ButtonKind.Normal);
            this.cuiStyleProvider.SetCUIColorScheme(this.cancelButton, cuiColorScheme5);
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.LookAndFeel.SkinName = "CUI 30";
            this.cancelButton.LookAndFeel.UseDefaultLookAndFeel = false;
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Click += new EventHandler(this.CancelButton_Click);

            // btnOk
            resources.ApplyResources(this.btnOk, "btnOk");
            this.cuiButtonProvider.SetButtonKind(this.btnOk, ButtonKind.Normal);
            this.cuiStyleProvider.SetCUIColorScheme(this.btnOk, cuiColorScheme6);
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.LookAndFeel.SkinName = "CUI 30";
            this.btnOk.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnOk.Name = "btnOk";
            this.btnOk.Click += new EventHandler(this.BtnOk_Click);

            // MeltingPickerForm
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.contentPanel);
            this.Controls.Add(this.buttonPanel);
            this.cuiStyleProvider.SetCUIColorScheme(this, cuiColorScheme7);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.LookAndFeel.SkinName = "CUI 30";
            this.LookAndFeel.UseDefaultLookAndFeel = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MeltingPickerForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.contentPanel.ResumeLayout(false);
            this.contentPanel.PerformLayout();
            ((ISupportInitialize)this.meltingsRadioGroup.Properties).EndInit();
            this.buttonPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
