#pragma warning disable 1591

namespace Telvimex.LC120.SampleEditor.Controls
{
    partial class AutoStandardSettingsDialog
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AutoStandardSettingsDialog));
            this.buttonPanel = new Telvimex.LC120.ControlKit.LcGroupPanel();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.groupConcentration = new Telvimex.LC120.ControlKit.LcGroupPanel();
            this.spinDilutionFactor = new DevExpress.XtraEditors.SpinEdit();
            this.tbHighestConcentration = new DevExpress.XtraEditors.TextEdit();
            this.lblDilutionFactor = new System.Windows.Forms.Label();
            this.lblHighestConcentration = new System.Windows.Forms.Label();
            this.groupStartSerie = new Telvimex.LC120.ControlKit.LcGroupPanel();
            this.radioLowConcetration = new DevExpress.XtraEditors.CheckEdit();
            this.radioHighConcetration = new DevExpress.XtraEditors.CheckEdit();
            this.groupReplicates = new Telvimex.LC120.ControlKit.LcGroupPanel();
            this.cmbReplicates = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblReplicatePerDilution = new System.Windows.Forms.Label();
            this.groupOrientation = new Telvimex.LC120.ControlKit.LcGroupPanel();
            this.radioLeftRight = new DevExpress.XtraEditors.CheckEdit();
            this.radioTopDown = new DevExpress.XtraEditors.CheckEdit();
            this.groupDye = new Telvimex.LC120.ControlKit.LcGroupPanel();
            this.cmbDye = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblDye = new System.Windows.Forms.Label();
            this.cuiButtonProvider1 = new Telvimex.DMCore.CUI.CUIButtonProvider();
            this.dxErrorProvider = new DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider(this.components);
            this.groupOrientationInfo = new Telvimex.LC120.ControlKit.LcGroupPanel();
            this.lblOrientationInfo = new DevExpress.XtraEditors.LabelControl();
            this.buttonPanel.SuspendLayout();
            this.groupConcentration.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spinDilutionFactor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbHighestConcentration.Properties)).BeginInit();
            this.groupStartSerie.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radioLowConcetration.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioHighConcetration.Properties)).BeginInit();
            this.groupReplicates.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbReplicates.Properties)).BeginInit();
            this.groupOrientation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radioLeftRight.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioTopDown.Properties)).BeginInit();
            this.groupDye.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbDye.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider)).BeginInit();
            this.groupOrientationInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonPanel
            // 
            this.buttonPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(226)))), ((int)(((byte)(239)))));
            this.buttonPanel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.buttonPanel.Controls.Add(this.btnOk);
            this.buttonPanel.Controls.Add(this.btnCancel);
            resources.ApplyResources(this.buttonPanel, "buttonPanel");
            this.buttonPanel.HeaderColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(238)))), ((int)(((byte)(245)))));
            this.buttonPanel.HeaderPanelHeight = 0;
            this.buttonPanel.Name = "buttonPanel";
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.cuiButtonProvider1.SetButtonKind(this.btnOk, Telvimex.DMCore.CUI.ButtonKind.Normal);
            this.btnOk.LookAndFeel.SkinName = "CUI 30";
            this.btnOk.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnOk.Name = "btnOk";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.cuiButtonProvider1.SetButtonKind(this.btnCancel, Telvimex.DMCore.CUI.ButtonKind.Normal);
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.LookAndFeel.SkinName = "CUI 30";
            this.btnCancel.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnCancel.Name = "btnCancel";
            // 
            // groupConcentration
            // 
            this.groupConcentration.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(226)))), ((int)(((byte)(239)))));
            this.groupConcentration.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.groupConcentration.Controls.Add(this.spinDilutionFactor);
            this.groupConcentration.Controls.Add(this.tbHighestConcentration);
            this.groupConcentration.Controls.Add(this.lblDilutionFactor);
            this.groupConcentration.Controls.Add(this.lblHighestConcentration);
            this.groupConcentration.HeaderColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(238)))), ((int)(((byte)(245)))));
            this.groupConcentration.HeaderPanelHeight = 20;
            resources.ApplyResources(this.groupConcentration, "groupConcentration");
            this.groupConcentration.Name = "groupConcentration";
            // 
            // spinDilutionFactor
            // 
            resources.ApplyResources(this.spinDilutionFactor, "spinDilutionFactor");
            this.spinDilutionFactor.Name = "spinDilutionFactor";
            this.spinDilutionFactor.Properties.Appearance.Options.UseTextOptions = true;
            this.spinDilutionFactor.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.spinDilutionFactor.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinDilutionFactor.Properties.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.spinDilutionFactor.Properties.LookAndFeel.SkinName = "CUI 30";
            this.spinDilutionFactor.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.spinDilutionFactor.Properties.Mask.EditMask = resources.GetString("spinDilutionFactor.Properties.Mask.EditMask");
            this.spinDilutionFactor.Properties.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.spinDilutionFactor.Properties.MinValue = new decimal(new int[] {
            11,
            0,
            0,
            65536});
            // 
            // tbHighestConcentration
            // 
            resources.ApplyResources(this.tbHighestConcentration, "tbHighestConcentration");
            this.tbHighestConcentration.Name = "tbHighestConcentration";
            this.tbHighestConcentration.Properties.Appearance.Options.UseTextOptions = true;
            this.tbHighestConcentration.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.tbHighestConcentration.Properties.DisplayFormat.FormatString = "0.000E+0";
            this.tbHighestConcentration.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.tbHighestConcentration.Properties.EditFormat.FormatString = "0.000E+0";
            this.tbHighestConcentration.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.tbHighestConcentration.Properties.LookAndFeel.SkinName = "CUI 30";
            this.tbHighestConcentration.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            // 
            // lblDilutionFactor
            // 
            resources.ApplyResources(this.lblDilutionFactor, "lblDilutionFactor");
            this.lblDilutionFactor.Name = "lblDilutionFactor";
            // 
            // lblHighestConcentration
            // 
            resources.ApplyResources(this.lblHighestConcentration, "lblHighestConcentration");
            this.lblHighestConcentration.Name = "lblHighestConcentration";
            // 
            // groupStartSerie
            // 
            this.groupStartSerie.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(226)))), ((int)(((byte)(239)))));
            this.groupStartSerie.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.groupStartSerie.Controls.Add(this.radioLowConcetration);
            this.groupStartSerie.Controls.Add(this.radioHighConcetration);
            this.groupStartSerie.HeaderColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(238)))), ((int)(((byte)(245)))));
            this.groupStartSerie.HeaderPanelHeight = 20;
            resources.ApplyResources(this.groupStartSerie, "groupStartSerie");
            this.groupStartSerie.Name = "groupStartSerie";
            // 
            // radioLowConcetration
            // 
            resources.ApplyResources(this.radioLowConcetration, "radioLowConcetration");
            this.radioLowConcetration.Name = "radioLowConcetration";
            this.radioLowConcetration.Properties.Caption = resources.GetString("radioLowConcetration.Properties.Caption");
            this.radioLowConcetration.Properties.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)((((DevExpress.XtraEditors.Controls.CheckStyles.Style1 | DevExpress.XtraEditors.Controls.CheckStyles.Style2) 
            | DevExpress.XtraEditors.Controls.CheckStyles.Style3) 
            | DevExpress.XtraEditors.Controls.CheckStyles.Style4)));
            this.radioLowConcetration.Properties.RadioGroupIndex = 1;
            this.radioLowConcetration.TabStop = false;
            // 
            // radioHighConcetration
            // 
            resources.ApplyResources(this.radioHighConcetration, "radioHighConcetration");
            this.radioHighConcetration.Name = "radioHighConcetration";
            this.radioHighConcetration.Properties.Caption = resources.GetString("radioHighConcetration.Properties.Caption");
            this.radioHighConcetration.Properties.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)((((DevExpress.XtraEditors.Controls.CheckStyles.Style1 | DevExpress.XtraEditors.Controls.CheckStyles.Style2) 
            | DevExpress.XtraEditors.Controls.CheckStyles.Style3) 
            | DevExpress.XtraEditors.Controls.CheckStyles.Style4)));
            this.radioHighConcetration.Properties.RadioGroupIndex = 1;
            this.radioHighConcetration.TabStop = false;
            // 
            // groupReplicates
            // 
            this.groupReplicates.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(226)))), ((int)(((byte)(239)))));
            this.groupReplicates.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.groupReplicates.Controls.Add(this.cmbReplicates);
            this.groupReplicates.Controls.Add(this.lblReplicatePerDilution);
            this.groupReplicates.HeaderColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(238)))), ((int)(((byte)(245)))));
            this.groupReplicates.HeaderPanelHeight = 0;
            resources.ApplyResources(this.groupReplicates, "groupReplicates");
            this.groupReplicates.Name = "groupReplicates";
            // 
            // cmbReplicates
            // 
            resources.ApplyResources(this.cmbReplicates, "cmbReplicates");
            this.cmbReplicates.Name = "cmbReplicates";
            this.cmbReplicates.Properties.Appearance.Options.UseTextOptions = true;
            this.cmbReplicates.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.cmbReplicates.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cmbReplicates.Properties.Buttons"))))});
            this.cmbReplicates.Properties.LookAndFeel.SkinName = "CUI 30";
            this.cmbReplicates.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.cmbReplicates.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // lblReplicatePerDilution
            // 
            resources.ApplyResources(this.lblReplicatePerDilution, "lblReplicatePerDilution");
            this.lblReplicatePerDilution.Name = "lblReplicatePerDilution";
            // 
            // groupOrientation
            // 
            this.groupOrientation.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(226)))), ((int)(((byte)(239)))));
            this.groupOrientation.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.groupOrientation.Controls.Add(this.radioLeftRight);
            this.groupOrientation.Controls.Add(this.radioTopDown);
            this.groupOrientation.HeaderColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(238)))), ((int)(((byte)(245)))));
            this.groupOrientation.HeaderPanelHeight = 20;
            resources.ApplyResources(this.groupOrientation, "groupOrientation");
            this.groupOrientation.Name = "groupOrientation";
            // 
            // radioLeftRight
            // 
            resources.ApplyResources(this.radioLeftRight, "radioLeftRight");
            this.radioLeftRight.Name = "radioLeftRight";
            this.radioLeftRight.Properties.Caption = resources.GetString("radioLeftRight.Properties.Caption");
            this.radioLeftRight.Properties.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)((((DevExpress.XtraEditors.Controls.CheckStyles.Style1 | DevExpress.XtraEditors.Controls.CheckStyles.Style2) 
            | DevExpress.XtraEditors.Controls.CheckStyles.Style3) 
            | DevExpress.XtraEditors.Controls.CheckStyles.Style4)));
            this.radioLeftRight.Properties.RadioGroupIndex = 2;
            this.radioLeftRight.TabStop = false;
            // 
            // radioTopDown
            // 
            resources.ApplyResources(this.radioTopDown, "radioTopDown");
            this.radioTopDown.Name = "radioTopDown";
            this.radioTopDown.Properties.Caption = resources.GetString("radioTopDown.Properties.Caption");
            this.radioTopDown.Properties.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)((((DevExpress.XtraEditors.Controls.CheckStyles.Style1 | DevExpress.XtraEditors.Controls.CheckStyles.Style2) 
            | DevExpress.XtraEditors.Controls.CheckStyles.Style3) 
            | DevExpress.XtraEditors.Controls.CheckStyles.Style4)));
            this.radioTopDown.Properties.RadioGroupIndex = 2;
            this.radioTopDown.TabStop = false;
            // 
            // groupDye
            // 
            this.groupDye.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(226)))), ((int)(((byte)(239)))));
            this.groupDye.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.groupDye.Controls.Add(this.cmbDye);
            this.groupDye.Controls.Add(this.lblDye);
            this.groupDye.HeaderColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(238)))), ((int)(((byte)(245)))));
            this.groupDye.HeaderPanelHeight = 0;
            resources.ApplyResources(this.groupDye, "groupDye");
            this.groupDye.Name = "groupDye";
            // 
            // cmbDye
            // 
            resources.ApplyResources(this.cmbDye, "cmbDye");
            this.cmbDye.Name = "cmbDye";
            this.cmbDye.Properties.Appearance.Options.UseTextOptions = true;
            this.cmbDye.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.cmbDye.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cmbDye.Properties.Buttons"))))});
            this.cmbDye.Properties.LookAndFeel.SkinName = "CUI 30";
            this.cmbDye.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.cmbDye.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // lblDye
            // 
            resources.ApplyResources(this.lblDye, "lblDye");
            this.lblDye.Name = "lblDye";
            // 
            // dxErrorProvider
            // 
            this.dxErrorProvider.ContainerControl = this;
            // 
            // groupOrientationInfo
            // 
            this.groupOrientationInfo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(226)))), ((int)(((byte)(239)))));
            this.groupOrientationInfo.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.groupOrientationInfo.Controls.Add(this.lblOrientationInfo);
            this.groupOrientationInfo.HeaderColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(238)))), ((int)(((byte)(245)))));
            this.groupOrientationInfo.HeaderPanelHeight = 20;
            resources.ApplyResources(this.groupOrientationInfo, "groupOrientationInfo");
            this.groupOrientationInfo.Name = "groupOrientationInfo";
            // 
            // lblOrientationInfo
            // 
            resources.ApplyResources(this.lblOrientationInfo, "lblOrientationInfo");
            this.lblOrientationInfo.Name = "lblOrientationInfo";
            // 
            // AutoStandardSettingsDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupDye);
            this.Controls.Add(this.groupOrientation);
            this.Controls.Add(this.groupReplicates);
            this.Controls.Add(this.groupStartSerie);
            this.Controls.Add(this.groupConcentration);
            this.Controls.Add(this.buttonPanel);
            this.Controls.Add(this.groupOrientationInfo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.LookAndFeel.SkinName = "CUI 30";
            this.LookAndFeel.UseDefaultLookAndFeel = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AutoStandardSettingsDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.buttonPanel.ResumeLayout(false);
            this.groupConcentration.ResumeLayout(false);
            this.groupConcentration.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spinDilutionFactor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbHighestConcentration.Properties)).EndInit();
            this.groupStartSerie.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.radioLowConcetration.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioHighConcetration.Properties)).EndInit();
            this.groupReplicates.ResumeLayout(false);
            this.groupReplicates.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbReplicates.Properties)).EndInit();
            this.groupOrientation.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.radioLeftRight.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioTopDown.Properties)).EndInit();
            this.groupDye.ResumeLayout(false);
            this.groupDye.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbDye.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider)).EndInit();
            this.groupOrientationInfo.ResumeLayout(false);
            this.groupOrientationInfo.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private ControlKit.LcGroupPanel buttonPanel;
        private DevExpress.XtraEditors.SimpleButton btnOk;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private ControlKit.LcGroupPanel groupConcentration;
        private DevExpress.XtraEditors.SpinEdit spinDilutionFactor;
        private DevExpress.XtraEditors.TextEdit tbHighestConcentration;
        private System.Windows.Forms.Label lblDilutionFactor;
        private System.Windows.Forms.Label lblHighestConcentration;
        private ControlKit.LcGroupPanel groupStartSerie;
        private DevExpress.XtraEditors.CheckEdit radioLowConcetration;
        private DevExpress.XtraEditors.CheckEdit radioHighConcetration;
        private ControlKit.LcGroupPanel groupReplicates;
        private System.Windows.Forms.Label lblReplicatePerDilution;
        private ControlKit.LcGroupPanel groupOrientation;
        private DevExpress.XtraEditors.CheckEdit radioLeftRight;
        private DevExpress.XtraEditors.CheckEdit radioTopDown;
        private ControlKit.LcGroupPanel groupDye;
        private DevExpress.XtraEditors.ComboBoxEdit cmbDye;
        private System.Windows.Forms.Label lblDye;
        private DevExpress.XtraEditors.ComboBoxEdit cmbReplicates;
        private DMCore.CUI.CUIButtonProvider cuiButtonProvider1;
        private DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider dxErrorProvider;
        private ControlKit.LcGroupPanel groupOrientationInfo;
        private DevExpress.XtraEditors.LabelControl lblOrientationInfo;
    }
}

#pragma warning restore 1591
