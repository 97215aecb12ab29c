namespace Telvimex.LC120.Infrastructure.Shell.Dialogs
{
    using System.ComponentModel;
    using System.Windows.Forms;
    using DevExpress.XtraEditors;

    partial class StartupWizardDialog
    {
        private IContainer components = null;
        private Telvimex.LC120.Infrastructure.Shell.Controls.StartupDialogControl startupDialogControl1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StartupWizardDialog));
            this.startupDialogControl1 = new Telvimex.LC120.Infrastructure.Shell.Controls.StartupDialogControl();
            this.SuspendLayout();
            // 
            // startupDialogControl1
            // 
            this.startupDialogControl1.BackColor = System.Drawing.Color.White;
            this.startupDialogControl1.CommandExecuted = null;
            resources.ApplyResources(this.startupDialogControl1, "startupDialogControl1");
            this.startupDialogControl1.Name = "startupDialogControl1";
            this.startupDialogControl1.ParentWorkItem = null;
            this.startupDialogControl1.ShellPresenter = null;
            // 
            // StartupWizardDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.startupDialogControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.LookAndFeel.SkinName = "CUI 30";
            this.LookAndFeel.UseDefaultLookAndFeel = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StartupWizardDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
        }

        #endregion
    }
}
