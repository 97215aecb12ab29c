namespace Telvimex.LC120.InstrumentManager.Controls {
    partial class MarqueeProgressControl {
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.PanelControl progressPanel;
        private DevExpress.XtraEditors.MarqueeProgressBarControl marqueeProgressBarControl;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.PanelControl buttonPanel;
        private DevExpress.XtraEditors.ButtonEdit lblInfoLine2;
        private DevExpress.XtraEditors.ButtonEdit lblInfoLine1;
        private DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider dxErrorProvider1;

        protected override void Dispose(bool disposing) {
            if (disposing && this.components != null) {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MarqueeProgressControl));
            this.progressPanel = new DevExpress.XtraEditors.PanelControl();
            this.marqueeProgressBarControl = new DevExpress.XtraEditors.MarqueeProgressBarControl();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.buttonPanel = new DevExpress.XtraEditors.PanelControl();
            this.lblInfoLine2 = new DevExpress.XtraEditors.ButtonEdit();
            this.lblInfoLine1 = new DevExpress.XtraEditors.ButtonEdit();
            this.dxErrorProvider1 = new DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.progressPanel)).BeginInit();
            this.progressPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.marqueeProgressBarControl.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonPanel)).BeginInit();
            this.buttonPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lblInfoLine2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblInfoLine1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider1)).BeginInit();
            this.SuspendLayout();
            //
            // progressPanel
            //
            this.progressPanel.Appearance.BackColor = System.Drawing.Color.FromArgb(212, 226, 239);
            this.progressPanel.Appearance.Options.UseBackColor = true;
            this.progressPanel.Controls.Add(this.lblInfoLine2);
            this.progressPanel.Controls.Add(this.lblInfoLine1);
            this.progressPanel.Controls.Add(this.marqueeProgressBarControl);
            resources.ApplyResources(this.progressPanel, "progressPanel");
            this.progressPanel.LookAndFeel.SkinName = "CUI 30";
            this.progressPanel.LookAndFeel.UseDefaultLookAndFeel = false;
            this.progressPanel.Name = "progressPanel";
            //
            // marqueeProgressBarControl
            //
            resources.ApplyResources(this.marqueeProgressBarControl, "marqueeProgressBarControl");
            this.marqueeProgressBarControl.Name = "marqueeProgressBarControl";
            //
            // btnCancel
            //
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.LookAndFeel.SkinName = "CUI 30";
            this.btnCancel.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnCancel.Name = "btnCancel";
            //
            // buttonPanel
            //
            this.buttonPanel.Appearance.BackColor = System.Drawing.Color.FromArgb(212, 226, 239);
            this.buttonPanel.Appearance.Options.UseBackColor = true;
            this.buttonPanel.Controls.Add(this.btnCancel);
            resources.ApplyResources(this.buttonPanel, "buttonPanel");
            this.buttonPanel.LookAndFeel.SkinName = "CUI 30";
            this.buttonPanel.LookAndFeel.UseDefaultLookAndFeel = false;
            this.buttonPanel.Name = "buttonPanel";
            //
            // lblInfoLine2
            //
            resources.ApplyResources(this.lblInfoLine2, "lblInfoLine2");
            this.lblInfoLine2.Name = "lblInfoLine2";
            this.lblInfoLine2.Properties.AllowFocused = false;
            this.lblInfoLine2.Properties.Appearance.BackColor = System.Drawing.Color.FromArgb(212, 226, 239);
            this.lblInfoLine2.Properties.Appearance.Options.UseBackColor = true;
            this.lblInfoLine2.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.lblInfoLine2.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            //
            // lblInfoLine1
            //
            resources.ApplyResources(this.lblInfoLine1, "lblInfoLine1");
            this.lblInfoLine1.Name = "lblInfoLine1";
            this.lblInfoLine1.Properties.AllowFocused = false;
            this.lblInfoLine1.Properties.Appearance.BackColor = System.Drawing.Color.FromArgb(212, 226, 239);
            this.lblInfoLine1.Properties.Appearance.Options.UseBackColor = true;
            this.lblInfoLine1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.lblInfoLine1.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            //
            // dxErrorProvider1
            //
            this.dxErrorProvider1.ContainerControl = this;
            //
            // MarqueeProgressControl
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.progressPanel);
            this.Controls.Add(this.buttonPanel);
            this.Name = "MarqueeProgressControl";
            ((System.ComponentModel.ISupportInitialize)(this.progressPanel)).EndInit();
            this.progressPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.marqueeProgressBarControl.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonPanel)).EndInit();
            this.buttonPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lblInfoLine2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblInfoLine1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
