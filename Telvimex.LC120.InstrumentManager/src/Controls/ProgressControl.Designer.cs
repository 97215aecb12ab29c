namespace Telvimex.LC120.InstrumentManager.Controls {
    partial class ProgressControl {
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

        #region Control Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProgressControl));
            this.buttonPanel = new DevExpress.XtraEditors.PanelControl();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.progressPanel = new DevExpress.XtraEditors.PanelControl();
            this.lblInfoLine2 = new DevExpress.XtraEditors.ButtonEdit();
            this.lblInfoLine1 = new DevExpress.XtraEditors.ButtonEdit();
            this.progressBarControl = new DevExpress.XtraEditors.ProgressBarControl();
            this.dxErrorProvider1 = new DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.buttonPanel)).BeginInit();
            this.buttonPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.progressPanel)).BeginInit();
            this.progressPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lblInfoLine2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblInfoLine1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.progressBarControl.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonPanel
            // 
            this.buttonPanel.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(226)))), ((int)(((byte)(239)))));
            this.buttonPanel.Appearance.Options.UseBackColor = true;
            this.buttonPanel.Controls.Add(this.btnCancel);
            resources.ApplyResources(this.buttonPanel, "buttonPanel");
            this.buttonPanel.LookAndFeel.SkinName = "CUI 30";
            this.buttonPanel.LookAndFeel.UseDefaultLookAndFeel = false;
            this.buttonPanel.Name = "buttonPanel";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.LookAndFeel.SkinName = "CUI 30";
            this.btnCancel.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnCancel.Name = "btnCancel";
            // 
            // progressPanel
            // 
            this.progressPanel.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(226)))), ((int)(((byte)(239)))));
            this.progressPanel.Appearance.Options.UseBackColor = true;
            this.progressPanel.Controls.Add(this.lblInfoLine2);
            this.progressPanel.Controls.Add(this.lblInfoLine1);
            this.progressPanel.Controls.Add(this.progressBarControl);
            resources.ApplyResources(this.progressPanel, "progressPanel");
            this.progressPanel.LookAndFeel.SkinName = "CUI 30";
            this.progressPanel.LookAndFeel.UseDefaultLookAndFeel = false;
            this.progressPanel.Name = "progressPanel";
            // 
            // lblInfoLine2
            // 
            resources.ApplyResources(this.lblInfoLine2, "lblInfoLine2");
            this.lblInfoLine2.Name = "lblInfoLine2";
            this.lblInfoLine2.Properties.AllowFocused = false;
            this.lblInfoLine2.Properties.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(226)))), ((int)(((byte)(239)))));
            this.lblInfoLine2.Properties.Appearance.Options.UseBackColor = true;
            this.lblInfoLine2.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.lblInfoLine2.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // lblInfoLine1
            // 
            resources.ApplyResources(this.lblInfoLine1, "lblInfoLine1");
            this.lblInfoLine1.Name = "lblInfoLine1";
            this.lblInfoLine1.Properties.AllowFocused = false;
            this.lblInfoLine1.Properties.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(226)))), ((int)(((byte)(239)))));
            this.lblInfoLine1.Properties.Appearance.Options.UseBackColor = true;
            this.lblInfoLine1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.lblInfoLine1.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // progressBarControl
            // 
            resources.ApplyResources(this.progressBarControl, "progressBarControl");
            this.progressBarControl.Name = "progressBarControl";
            this.progressBarControl.Properties.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(226)))), ((int)(((byte)(239)))));
            this.progressBarControl.Properties.LookAndFeel.SkinName = "CUI 30";
            this.progressBarControl.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.progressBarControl.Properties.ProgressViewStyle = DevExpress.XtraEditors.Controls.ProgressViewStyle.Solid;
            this.progressBarControl.Properties.ShowTitle = true;
            // 
            // dxErrorProvider1
            // 
            this.dxErrorProvider1.ContainerControl = this;
            // 
            // ProgressControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.progressPanel);
            this.Controls.Add(this.buttonPanel);
            this.LookAndFeel.SkinName = "CUI 30";
            this.LookAndFeel.UseDefaultLookAndFeel = false;
            this.Name = "ProgressControl";
            ((System.ComponentModel.ISupportInitialize)(this.buttonPanel)).EndInit();
            this.buttonPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.progressPanel)).EndInit();
            this.progressPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lblInfoLine2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblInfoLine1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.progressBarControl.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private DevExpress.XtraEditors.PanelControl buttonPanel;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.PanelControl progressPanel;
        private DevExpress.XtraEditors.ProgressBarControl progressBarControl;
        private DevExpress.XtraEditors.ButtonEdit lblInfoLine2;
        private DevExpress.XtraEditors.ButtonEdit lblInfoLine1;
        private DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider dxErrorProvider1;
    }
}
