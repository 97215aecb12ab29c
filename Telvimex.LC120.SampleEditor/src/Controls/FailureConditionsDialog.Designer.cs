namespace Telvimex.LC120.SampleEditor.Controls
{
    partial class FailureConditionsDialog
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
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme3 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme4 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme5 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme6 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme7 = new Telvimex.DMCore.CUI.CUIColorScheme();
            this.contentPanel = new Telvimex.LC120.ControlKit.LcPanel();
            this.buttonPanel = new Telvimex.LC120.ControlKit.LcGroupPanel();
            this.btnSetToDefault = new DevExpress.XtraEditors.SimpleButton();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.propertyGridControl1 = new DevExpress.XtraVerticalGrid.PropertyGridControl();
            this.repositoryItemSpinEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.maxCqForPosCtrlRow = new DevExpress.XtraVerticalGrid.Rows.EditorRow();
            this.minCqForNegCtrlRow = new DevExpress.XtraVerticalGrid.Rows.EditorRow();
            this.minCqForNRCRow = new DevExpress.XtraVerticalGrid.Rows.EditorRow();
            this.minEfficiencyForStdCurveRow = new DevExpress.XtraVerticalGrid.Rows.EditorRow();
            this.maxEfficiencyForStdCurveRow = new DevExpress.XtraVerticalGrid.Rows.EditorRow();
            this.maxErrorForStdCurveRow = new DevExpress.XtraVerticalGrid.Rows.EditorRow();
            this.maxCqErrorForReplicateGroupRow = new DevExpress.XtraVerticalGrid.Rows.EditorRow();
            this.cuiStyleProvider = new Telvimex.DMCore.CUI.CUIStyleProvider();
            this.cuiButtonProvider1 = new Telvimex.DMCore.CUI.CUIButtonProvider();
            ((System.ComponentModel.ISupportInitialize)(this.contentPanel)).BeginInit();
            this.contentPanel.SuspendLayout();
            this.buttonPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.propertyGridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit1)).BeginInit();
            this.SuspendLayout();
            // 
            // contentPanel
            // 
            this.contentPanel.Controls.Add(this.buttonPanel);
            this.contentPanel.Controls.Add(this.propertyGridControl1);
            this.cuiStyleProvider.SetCUIColorScheme(this.contentPanel, cuiColorScheme1);
            this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.contentPanel.Location = new System.Drawing.Point(0, 0);
            this.contentPanel.LookAndFeel.SkinName = "CUI 30";
            this.contentPanel.LookAndFeel.UseDefaultLookAndFeel = false;
            this.contentPanel.Name = "contentPanel";
            this.contentPanel.Size = new System.Drawing.Size(534, 374);
            this.contentPanel.TabIndex = 1;
            // 
            // buttonPanel
            // 
            this.buttonPanel.BackColor = System.Drawing.Color.FromArgb(212, 226, 239);
            this.buttonPanel.BorderColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.buttonPanel.Controls.Add(this.btnSetToDefault);
            this.buttonPanel.Controls.Add(this.btnOk);
            this.buttonPanel.Controls.Add(this.btnCancel);
            this.cuiStyleProvider.SetCUIColorScheme(this.buttonPanel, cuiColorScheme2);
            this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.buttonPanel.HeaderColor = System.Drawing.Color.FromArgb(228, 238, 245);
            this.buttonPanel.HeaderPanelHeight = 0;
            this.buttonPanel.Location = new System.Drawing.Point(2, 332);
            this.buttonPanel.Name = "buttonPanel";
            this.buttonPanel.Padding = new System.Windows.Forms.Padding(12, 6, 12, 1);
            this.buttonPanel.Size = new System.Drawing.Size(530, 40);
            this.buttonPanel.TabIndex = 3;
            // 
            // btnSetToDefault
            // 
            this.cuiStyleProvider.SetCUIColorScheme(this.btnSetToDefault, cuiColorScheme3);
            this.btnSetToDefault.Location = new System.Drawing.Point(15, 6);
            this.btnSetToDefault.LookAndFeel.SkinName = "CUI 30";
            this.btnSetToDefault.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnSetToDefault.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.btnSetToDefault.Name = "btnSetToDefault";
            this.btnSetToDefault.Size = new System.Drawing.Size(87, 25);
            this.btnSetToDefault.TabIndex = 1;
            this.btnSetToDefault.Text = "Set to Default";
            this.btnSetToDefault.Click += new System.EventHandler(this.BtnSetToDefault_Click);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cuiButtonProvider1.SetButtonKind(this.btnOk, Telvimex.DMCore.CUI.ButtonKind.Dialog);
            this.cuiStyleProvider.SetCUIColorScheme(this.btnOk, cuiColorScheme4);
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(362, 6);
            this.btnOk.LookAndFeel.SkinName = "CUI 30";
            this.btnOk.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnOk.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(76, 25);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "OK";
            this.btnOk.Click += new System.EventHandler(this.BtnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cuiButtonProvider1.SetButtonKind(this.btnCancel, Telvimex.DMCore.CUI.ButtonKind.Dialog);
            this.cuiStyleProvider.SetCUIColorScheme(this.btnCancel, cuiColorScheme5);
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(444, 6);
            this.btnCancel.LookAndFeel.SkinName = "CUI 30";
            this.btnCancel.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(76, 25);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            // 
            // propertyGridControl1
            // 
            this.propertyGridControl1.Appearance.Empty.BackColor = System.Drawing.Color.FromArgb(228, 238, 245);
            this.propertyGridControl1.Appearance.Empty.Options.UseBackColor = true;
            this.propertyGridControl1.Appearance.ModifiedRecordValue.Options.UseFont = true;
            this.cuiStyleProvider.SetCUIColorScheme(this.propertyGridControl1, cuiColorScheme6);
            this.propertyGridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGridControl1.Location = new System.Drawing.Point(2, 2);
            this.propertyGridControl1.LookAndFeel.SkinName = "CUI 30";
            this.propertyGridControl1.LookAndFeel.UseDefaultLookAndFeel = false;
            this.propertyGridControl1.Name = "propertyGridControl1";
            this.propertyGridControl1.RecordWidth = 41;
            this.propertyGridControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemSpinEdit1});
            this.propertyGridControl1.RowHeaderWidth = 159;
            this.propertyGridControl1.Rows.AddRange(new DevExpress.XtraVerticalGrid.Rows.BaseRow[] {
            this.maxCqForPosCtrlRow,
            this.minCqForNegCtrlRow,
            this.minCqForNRCRow,
            this.minEfficiencyForStdCurveRow,
            this.maxEfficiencyForStdCurveRow,
            this.maxErrorForStdCurveRow,
            this.maxCqErrorForReplicateGroupRow});
            this.propertyGridControl1.Size = new System.Drawing.Size(530, 370);
            this.propertyGridControl1.TabIndex = 0;
            // 
            // repositoryItemSpinEdit1
            // 
            this.repositoryItemSpinEdit1.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.repositoryItemSpinEdit1.Appearance.Options.UseTextOptions = true;
            this.repositoryItemSpinEdit1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.repositoryItemSpinEdit1.AutoHeight = false;
            this.repositoryItemSpinEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemSpinEdit1.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.repositoryItemSpinEdit1.LookAndFeel.SkinName = "CUI 30";
            this.repositoryItemSpinEdit1.Mask.EditMask = "f";
            this.repositoryItemSpinEdit1.MaxValue = new decimal(new int[] {
            268435455,
            1042612833,
            542101086,
            0});
            this.repositoryItemSpinEdit1.Name = "repositoryItemSpinEdit1";
            this.repositoryItemSpinEdit1.NullText = "<None>";
            this.repositoryItemSpinEdit1.NullValuePrompt = "<None>";
            // 
            // maxCqForPosCtrlRow
            // 
            this.maxCqForPosCtrlRow.Appearance.Options.UseTextOptions = true;
            this.maxCqForPosCtrlRow.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.maxCqForPosCtrlRow.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.maxCqForPosCtrlRow.Height = 25;
            this.maxCqForPosCtrlRow.Name = "maxCqForPosCtrlRow";
            this.maxCqForPosCtrlRow.Properties.Caption = "Positive Control with Cq greater than";
            this.maxCqForPosCtrlRow.Properties.CustomizationCaption = null;
            this.maxCqForPosCtrlRow.Properties.FieldName = "MaxCqForPositive";
            this.maxCqForPosCtrlRow.Properties.RowEdit = this.repositoryItemSpinEdit1;
            // 
            // minCqForNegCtrlRow
            // 
            this.minCqForNegCtrlRow.Appearance.Options.UseTextOptions = true;
            this.minCqForNegCtrlRow.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.minCqForNegCtrlRow.Height = 25;
            this.minCqForNegCtrlRow.Name = "minCqForNegCtrlRow";
            this.minCqForNegCtrlRow.Properties.Caption = "Negative Control (NTC) with Cq less than";
            this.minCqForNegCtrlRow.Properties.CustomizationCaption = null;
            this.minCqForNegCtrlRow.Properties.FieldName = "MinCqForNegative";
            this.minCqForNegCtrlRow.Properties.RowEdit = this.repositoryItemSpinEdit1;
            // 
            // minCqForNRCRow
            // 
            this.minCqForNRCRow.Appearance.Options.UseTextOptions = true;
            this.minCqForNRCRow.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.minCqForNRCRow.Height = 25;
            this.minCqForNRCRow.Name = "minCqForNRCRow";
            this.minCqForNRCRow.Properties.Caption = "Non Reverse Transcription Control (NRC) with Cq less than";
            this.minCqForNRCRow.Properties.FieldName = "MinCqForNRC";
            this.minCqForNRCRow.Properties.RowEdit = this.repositoryItemSpinEdit1;
            // 
            // minEfficiencyForStdCurveRow
            // 
            this.minEfficiencyForStdCurveRow.Appearance.Options.UseTextOptions = true;
            this.minEfficiencyForStdCurveRow.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.minEfficiencyForStdCurveRow.Height = 25;
            this.minEfficiencyForStdCurveRow.Name = "minEfficiencyForStdCurveRow";
            this.minEfficiencyForStdCurveRow.Properties.Caption = "All standards of a Standard Curve with efficiency smaller than";
            this.minEfficiencyForStdCurveRow.Properties.CustomizationCaption = null;
            this.minEfficiencyForStdCurveRow.Properties.FieldName = "MinEfficiencyForStdCurve";
            this.minEfficiencyForStdCurveRow.Properties.RowEdit = this.repositoryItemSpinEdit1;
            // 
            // maxEfficiencyForStdCurveRow
            // 
            this.maxEfficiencyForStdCurveRow.Appearance.Options.UseTextOptions = true;
            this.maxEfficiencyForStdCurveRow.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.maxEfficiencyForStdCurveRow.Height = 25;
            this.maxEfficiencyForStdCurveRow.Name = "maxEfficiencyForStdCurveRow";
            this.maxEfficiencyForStdCurveRow.Properties.Caption = "All standards of a Standard Curve with efficiency greater than";
            this.maxEfficiencyForStdCurveRow.Properties.CustomizationCaption = null;
            this.maxEfficiencyForStdCurveRow.Properties.FieldName = "MaxEfficiencyForStdCurve";
            this.maxEfficiencyForStdCurveRow.Properties.RowEdit = this.repositoryItemSpinEdit1;
            // 
            // maxErrorForStdCurveRow
            // 
            this.maxErrorForStdCurveRow.Appearance.Options.UseTextOptions = true;
            this.maxErrorForStdCurveRow.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.maxErrorForStdCurveRow.Height = 25;
            this.maxErrorForStdCurveRow.Name = "maxErrorForStdCurveRow";
            this.maxErrorForStdCurveRow.Properties.Caption = "All standards of a Standard Curve with an error greater than";
            this.maxErrorForStdCurveRow.Properties.CustomizationCaption = null;
            this.maxErrorForStdCurveRow.Properties.FieldName = "MaxErrorForStdCurve";
            this.maxErrorForStdCurveRow.Properties.RowEdit = this.repositoryItemSpinEdit1;
            // 
            // maxCqErrorForReplicateGroupRow
            // 
            this.maxCqErrorForReplicateGroupRow.Appearance.Options.UseTextOptions = true;
            this.maxCqErrorForReplicateGroupRow.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.maxCqErrorForReplicateGroupRow.Height = 25;
            this.maxCqErrorForReplicateGroupRow.Name = "maxCqErrorForReplicateGroupRow";
            this.maxCqErrorForReplicateGroupRow.Properties.Caption = "All members of a replicate group with a Cq error greater than";
            this.maxCqErrorForReplicateGroupRow.Properties.CustomizationCaption = null;
            this.maxCqErrorForReplicateGroupRow.Properties.FieldName = "MaxCqErrorForReplicateGroup";
            this.maxCqErrorForReplicateGroupRow.Properties.RowEdit = this.repositoryItemSpinEdit1;
            // 
            // FailureConditionsDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(534, 374);
            this.Controls.Add(this.contentPanel);
            this.cuiStyleProvider.SetCUIColorScheme(this, cuiColorScheme7);
            this.LookAndFeel.SkinName = "CUI 30";
            this.LookAndFeel.UseDefaultLookAndFeel = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(350, 300);
            this.Name = "FailureConditionsDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Failure Conditions";
            ((System.ComponentModel.ISupportInitialize)(this.contentPanel)).EndInit();
            this.contentPanel.ResumeLayout(false);
            this.buttonPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.propertyGridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private Telvimex.LC120.ControlKit.LcPanel contentPanel;
        private DevExpress.XtraVerticalGrid.PropertyGridControl propertyGridControl1;
        private DevExpress.XtraVerticalGrid.Rows.EditorRow maxCqForPosCtrlRow;
        private DevExpress.XtraVerticalGrid.Rows.EditorRow minCqForNegCtrlRow;
        private DevExpress.XtraVerticalGrid.Rows.EditorRow minCqForNRCRow;
        private DevExpress.XtraVerticalGrid.Rows.EditorRow minEfficiencyForStdCurveRow;
        private DevExpress.XtraVerticalGrid.Rows.EditorRow maxEfficiencyForStdCurveRow;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit1;
        private Telvimex.DMCore.CUI.GroupPanel buttonPanel;
        private DevExpress.XtraEditors.SimpleButton btnOk;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraVerticalGrid.Rows.EditorRow maxErrorForStdCurveRow;
        private DevExpress.XtraVerticalGrid.Rows.EditorRow maxCqErrorForReplicateGroupRow;
        private DevExpress.XtraEditors.SimpleButton btnSetToDefault;
        private Telvimex.DMCore.CUI.CUIButtonProvider cuiButtonProvider1;
        private Telvimex.DMCore.CUI.CUIStyleProvider cuiStyleProvider;
    }
}
