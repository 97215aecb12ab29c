namespace Telvimex.LC120.InstrumentManager.Controls {
    partial class OverwriteQuestionDialog {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && ( components != null )) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OverwriteQuestionDialog));
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme1 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme2 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme3 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme4 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme5 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme6 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme7 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme8 = new Telvimex.DMCore.CUI.CUIColorScheme();
            this.overwriteQuestionLabelControl = new DevExpress.XtraEditors.LabelControl();
            this.cuiButtonProvider1 = new Telvimex.DMCore.CUI.CUIButtonProvider();
            this.overwriteAllSimpleButton = new DevExpress.XtraEditors.SimpleButton();
            this.noSimpleButton = new DevExpress.XtraEditors.SimpleButton();
            this.yesSimpleButton = new DevExpress.XtraEditors.SimpleButton();
            this.cuiStyleProvider = new Telvimex.DMCore.CUI.CUIStyleProvider();
            this.contentPanel = new Telvimex.LC120.ControlKit.LcGroupPanel();
            this.warningPictureBox = new System.Windows.Forms.PictureBox();
            this.buttonPanel = new Telvimex.LC120.ControlKit.LcGroupPanel();
            this.contentPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.warningPictureBox)).BeginInit();
            this.buttonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // overwriteQuestionLabelControl
            // 
            resources.ApplyResources(this.overwriteQuestionLabelControl, "overwriteQuestionLabelControl");
            this.overwriteQuestionLabelControl.Appearance.Options.UseTextOptions = true;
            this.overwriteQuestionLabelControl.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.cuiStyleProvider.SetCUIColorScheme(this.overwriteQuestionLabelControl, cuiColorScheme6);
            this.overwriteQuestionLabelControl.Name = "overwriteQuestionLabelControl";
            // 
            // cuiButtonProvider1
            // 
            this.cuiButtonProvider1.SetButtonKind(this.overwriteAllSimpleButton, Telvimex.DMCore.CUI.ButtonKind.Primary);
            this.cuiButtonProvider1.SetButtonKind(this.noSimpleButton, Telvimex.DMCore.CUI.ButtonKind.Primary);
            this.cuiButtonProvider1.SetButtonKind(this.yesSimpleButton, Telvimex.DMCore.CUI.ButtonKind.Primary);
            // 
            // overwriteAllSimpleButton
            // 
            resources.ApplyResources(this.overwriteAllSimpleButton, "overwriteAllSimpleButton");
            this.overwriteAllSimpleButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.overwriteAllSimpleButton.LookAndFeel.SkinName = "CUI 30";
            this.overwriteAllSimpleButton.LookAndFeel.UseDefaultLookAndFeel = false;
            this.cuiStyleProvider.SetCUIColorScheme(this.overwriteAllSimpleButton, cuiColorScheme1);
            this.overwriteAllSimpleButton.Name = "overwriteAllSimpleButton";
            this.overwriteAllSimpleButton.Click += new System.EventHandler(this.ButtonClick);
            // 
            // noSimpleButton
            // 
            resources.ApplyResources(this.noSimpleButton, "noSimpleButton");
            this.noSimpleButton.DialogResult = System.Windows.Forms.DialogResult.No;
            this.noSimpleButton.LookAndFeel.SkinName = "CUI 30";
            this.noSimpleButton.LookAndFeel.UseDefaultLookAndFeel = false;
            this.cuiStyleProvider.SetCUIColorScheme(this.noSimpleButton, cuiColorScheme2);
            this.noSimpleButton.Name = "noSimpleButton";
            this.noSimpleButton.Click += new System.EventHandler(this.ButtonClick);
            // 
            // yesSimpleButton
            // 
            resources.ApplyResources(this.yesSimpleButton, "yesSimpleButton");
            this.yesSimpleButton.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.yesSimpleButton.LookAndFeel.SkinName = "CUI 30";
            this.yesSimpleButton.LookAndFeel.UseDefaultLookAndFeel = false;
            this.cuiStyleProvider.SetCUIColorScheme(this.yesSimpleButton, cuiColorScheme3);
            this.yesSimpleButton.Name = "yesSimpleButton";
            this.yesSimpleButton.Click += new System.EventHandler(this.ButtonClick);
            // 
            // contentPanel
            // 
            resources.ApplyResources(this.contentPanel, "contentPanel");
            this.contentPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(226)))), ((int)(((byte)(239)))));
            this.contentPanel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.contentPanel.Controls.Add(this.warningPictureBox);
            this.contentPanel.Controls.Add(this.overwriteQuestionLabelControl);
            this.cuiStyleProvider.SetCUIColorScheme(this.contentPanel, cuiColorScheme4);
            this.contentPanel.HeaderColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(238)))), ((int)(((byte)(245)))));
            this.contentPanel.HeaderPanelHeight = 0;
            this.contentPanel.Name = "contentPanel";
            // 
            // warningPictureBox
            // 
            resources.ApplyResources(this.warningPictureBox, "warningPictureBox");
            this.cuiStyleProvider.SetCUIColorScheme(this.warningPictureBox, cuiColorScheme5);
            this.warningPictureBox.Name = "warningPictureBox";
            this.warningPictureBox.TabStop = false;
            // 
            // buttonPanel
            // 
            this.buttonPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(226)))), ((int)(((byte)(239)))));
            this.buttonPanel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.buttonPanel.Controls.Add(this.yesSimpleButton);
            this.buttonPanel.Controls.Add(this.overwriteAllSimpleButton);
            this.buttonPanel.Controls.Add(this.noSimpleButton);
            this.cuiStyleProvider.SetCUIColorScheme(this.buttonPanel, cuiColorScheme7);
            resources.ApplyResources(this.buttonPanel, "buttonPanel");
            this.buttonPanel.HeaderColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(238)))), ((int)(((byte)(245)))));
            this.buttonPanel.HeaderPanelHeight = 0;
            this.buttonPanel.Name = "buttonPanel";
            // 
            // OverwriteQuestionDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.contentPanel);
            this.Controls.Add(this.buttonPanel);
            this.cuiStyleProvider.SetCUIColorScheme(this, cuiColorScheme8);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OverwriteQuestionDialog";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.contentPanel.ResumeLayout(false);
            this.contentPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.warningPictureBox)).EndInit();
            this.buttonPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.LabelControl overwriteQuestionLabelControl;
        private Telvimex.DMCore.CUI.CUIButtonProvider cuiButtonProvider1;
        private DevExpress.XtraEditors.SimpleButton overwriteAllSimpleButton;
        private DevExpress.XtraEditors.SimpleButton noSimpleButton;
        private DevExpress.XtraEditors.SimpleButton yesSimpleButton;
        private Telvimex.DMCore.CUI.CUIStyleProvider cuiStyleProvider;
        private ControlKit.LcGroupPanel contentPanel;
        private ControlKit.LcGroupPanel buttonPanel;
        protected System.Windows.Forms.PictureBox warningPictureBox;
    }
}
