namespace Telvimex.LC120.ControlKit.Charts {
    partial class AxisScalingOptions {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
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
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme1 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme2 = new Telvimex.DMCore.CUI.CUIColorScheme();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AxisScalingOptions));
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme3 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme4 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme5 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme6 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme7 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme8 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme9 = new Telvimex.DMCore.CUI.CUIColorScheme();
            this.cuiButtonProvider1 = new Telvimex.DMCore.CUI.CUIButtonProvider();
            this.cuiStyleProvider1 = new Telvimex.DMCore.CUI.CUIStyleProvider();
            this.contentPanel = new Telvimex.LC120.ControlKit.LcPanel();
            this.grpMode = new Telvimex.LC120.ControlKit.LcGroupPanel();
            this.lblMaximum = new DevExpress.XtraEditors.LabelControl();
            this.spinEditMax = new DevExpress.XtraEditors.SpinEdit();
            this.lblMinimum = new DevExpress.XtraEditors.LabelControl();
            this.spinEditMin = new DevExpress.XtraEditors.SpinEdit();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.rdGrpScalingMode = new DevExpress.XtraEditors.RadioGroup();
            ((System.ComponentModel.ISupportInitialize)(this.contentPanel)).BeginInit();
            this.contentPanel.SuspendLayout();
            this.grpMode.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spinEditMax.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEditMin.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rdGrpScalingMode.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // contentPanel
            // 
            this.contentPanel.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(226)))), ((int)(((byte)(239)))));
            this.contentPanel.Appearance.Options.UseBackColor = true;
            this.contentPanel.Controls.Add(this.grpMode);
            this.cuiStyleProvider1.SetCUIColorScheme(this.contentPanel, cuiColorScheme1);
            resources.ApplyResources(this.contentPanel, "contentPanel");
            this.contentPanel.Name = "contentPanel";
            // 
            // grpMode
            // 
            this.grpMode.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(226)))), ((int)(((byte)(239)))));
            this.grpMode.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.grpMode.Controls.Add(this.lblMaximum);
            this.grpMode.Controls.Add(this.spinEditMax);
            this.grpMode.Controls.Add(this.lblMinimum);
            this.grpMode.Controls.Add(this.spinEditMin);
            this.grpMode.Controls.Add(this.groupControl1);
            this.grpMode.Controls.Add(this.rdGrpScalingMode);
            this.cuiStyleProvider1.SetCUIColorScheme(this.grpMode, cuiColorScheme2);
            resources.ApplyResources(this.grpMode, "grpMode");
            this.grpMode.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.grpMode.HeaderColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(238)))), ((int)(((byte)(245)))));
            this.grpMode.HeaderPanelHeight = 20;
            this.grpMode.Name = "grpMode";
            // 
            // lblMaximum
            // 
            resources.ApplyResources(this.lblMaximum, "lblMaximum");
            this.cuiStyleProvider1.SetCUIColorScheme(this.lblMaximum, cuiColorScheme3);
            this.lblMaximum.Name = "lblMaximum";
            // 
            // spinEditMax
            // 
            this.cuiStyleProvider1.SetCUIColorScheme(this.spinEditMax, cuiColorScheme4);
            resources.ApplyResources(this.spinEditMax, "spinEditMax");
            this.spinEditMax.Name = "spinEditMax";
            this.spinEditMax.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinEditMax.Properties.Increment = new decimal(new int[] {
            1,
            0,
            0,
            196608});
            this.spinEditMax.Properties.LookAndFeel.SkinName = "CUI 30";
            this.spinEditMax.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.spinEditMax.Properties.Mask.EditMask = resources.GetString("spinEditMax.Properties.Mask.EditMask");
            this.spinEditMax.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("spinEditMax.Properties.Mask.ShowPlaceHolders")));
            this.spinEditMax.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("spinEditMax.Properties.Mask.UseMaskAsDisplayFormat")));
            this.spinEditMax.Properties.MaxValue = new decimal(new int[] {
            1215752192,
            23,
            0,
            0});
            this.spinEditMax.Properties.MinValue = new decimal(new int[] {
            1215752192,
            23,
            0,
            -2147483648});
            // 
            // lblMinimum
            // 
            resources.ApplyResources(this.lblMinimum, "lblMinimum");
            this.cuiStyleProvider1.SetCUIColorScheme(this.lblMinimum, cuiColorScheme5);
            this.lblMinimum.Name = "lblMinimum";
            // 
            // spinEditMin
            // 
            this.cuiStyleProvider1.SetCUIColorScheme(this.spinEditMin, cuiColorScheme6);
            resources.ApplyResources(this.spinEditMin, "spinEditMin");
            this.spinEditMin.Name = "spinEditMin";
            this.spinEditMin.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinEditMin.Properties.Increment = new decimal(new int[] {
            1,
            0,
            0,
            196608});
            this.spinEditMin.Properties.LookAndFeel.SkinName = "CUI 30";
            this.spinEditMin.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.spinEditMin.Properties.Mask.EditMask = resources.GetString("spinEditMin.Properties.Mask.EditMask");
            this.spinEditMin.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("spinEditMin.Properties.Mask.ShowPlaceHolders")));
            this.spinEditMin.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("spinEditMin.Properties.Mask.UseMaskAsDisplayFormat")));
            this.spinEditMin.Properties.MaxValue = new decimal(new int[] {
            1215752192,
            23,
            0,
            0});
            this.spinEditMin.Properties.MinValue = new decimal(new int[] {
            1215752192,
            23,
            0,
            -2147483648});
            // 
            // groupControl1
            // 
            this.groupControl1.Appearance.BackColor = System.Drawing.Color.LightGray;
            this.groupControl1.Appearance.Options.UseBackColor = true;
            this.cuiStyleProvider1.SetCUIColorScheme(this.groupControl1, cuiColorScheme7);
            resources.ApplyResources(this.groupControl1, "groupControl1");
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.ShowCaption = false;
            // 
            // rdGrpScalingMode
            // 
            this.cuiStyleProvider1.SetCUIColorScheme(this.rdGrpScalingMode, cuiColorScheme8);
            resources.ApplyResources(this.rdGrpScalingMode, "rdGrpScalingMode");
            this.rdGrpScalingMode.Name = "rdGrpScalingMode";
            this.rdGrpScalingMode.Properties.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(226)))), ((int)(((byte)(239)))));
            this.rdGrpScalingMode.Properties.Appearance.Options.UseBackColor = true;
            this.rdGrpScalingMode.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.rdGrpScalingMode.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("rdGrpScalingMode.Properties.Items"), resources.GetString("rdGrpScalingMode.Properties.Items1")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("rdGrpScalingMode.Properties.Items2"), resources.GetString("rdGrpScalingMode.Properties.Items3"))});
            this.rdGrpScalingMode.Properties.LookAndFeel.SkinName = "CUI 30";
            this.rdGrpScalingMode.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            // 
            // AxisScalingOptions
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.contentPanel);
            this.cuiStyleProvider1.SetCUIColorScheme(this, cuiColorScheme9);
            this.Name = "AxisScalingOptions";
            ((System.ComponentModel.ISupportInitialize)(this.contentPanel)).EndInit();
            this.contentPanel.ResumeLayout(false);
            this.grpMode.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.spinEditMax.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEditMin.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rdGrpScalingMode.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private LcPanel contentPanel;
        private Telvimex.DMCore.CUI.CUIStyleProvider cuiStyleProvider1;
        private Telvimex.DMCore.CUI.CUIButtonProvider cuiButtonProvider1;
        private LcGroupPanel grpMode;
        private DevExpress.XtraEditors.LabelControl lblMaximum;
        private DevExpress.XtraEditors.SpinEdit spinEditMax;
        private DevExpress.XtraEditors.LabelControl lblMinimum;
        private DevExpress.XtraEditors.SpinEdit spinEditMin;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.RadioGroup rdGrpScalingMode;
    }
}
