/*
 * Hosts the startup control in a form that hides rather than closes: running any command from the
 * control hides the dialog, and a close request is turned into hiding, so the same instance and
 * its quick-start links can be shown again.
 */
namespace Telvimex.LC120.Infrastructure.Shell.Dialogs
{
    using System;
    using System.ComponentModel;
    using Microsoft.Practices.CompositeUI.SmartParts;
    using Microsoft.Practices.CompositeUI.Commands;
    using Telvimex.LC120.Infrastructure.Shell.Controls;
    using DevExpress.XtraEditors;

    [SmartPart]
    public partial class StartupWizardDialog : XtraForm
    {
        public StartupWizardDialog()
        {
            this.InitializeComponent();

            startupDialogControl1.CommandExecuted += this.AnyCommandExecuted;
        }

        public LC120ShellFormPresenter ShellPresenter
        {
            get { return startupDialogControl1.ShellPresenter; }
            set { startupDialogControl1.ShellPresenter = value; }
        }

        public void AnyCommandExecuted(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                this.Visible = false;
            }
        }

        public void AddStartupWizardQuickStartLink(string text, Command command)
        {
            this.startupDialogControl1.AddQuickStartLink(text, command);
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // Cancelling keeps the form alive; only Visible changes, so callers reopen it by
            // showing it again.
            e.Cancel = true;
            this.Visible = false;
        }
    }
}
