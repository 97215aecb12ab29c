/*
 * Base view model that decides, after archives are loaded, whether the user must confirm them.
 * When any package is unsupported or failed verification, it builds and shows a
 * ConfirmationCalloutViewModel wired to the derived class's ignore and load handlers; otherwise it
 * passes every package straight to the archive loader. Derived classes must assign ArchivePackages
 * before calling ShowConfirmationCallout. The shared status manager's flag is set to true when the
 * callout opens and back to false by CloseConfirmationCallout, and a close raised by the callout
 * itself is routed to DirectCalloutClose.
 */
namespace Telvimex.LabCore.ArchiveViewer.UI.ViewModels
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Linq.Expressions;

    using Telvimex.LabCore.ArchiveViewer.Contracts;
    using Telvimex.LabCore.ArchiveViewer.UI.Models;
    using Telvimex.LabCore.ComponentModel;
    using Telvimex.LabCore.Security;
    using Telvimex.LabCore.UI;
    using Telvimex.LabCore.UI.Controls.CalloutService;

    /// <summary>
    /// This is the manager that administrates the Confirmation Callout.
    /// This abstract class centralices the methods and methods implementations
    /// to cover the generation and the closing of the Confirmation Callout.
    /// </summary>
    public abstract class ConfirmationCalloutAwareViewModel : ObservableObject
    {
        private readonly ICalloutService calloutService;

        private readonly IArchiveLoader archiveLoader;

        private readonly IConfirmationCalloutStatusManager confirmationCalloutStatusManager;

        /// <summary>
        /// Stays null until ShowConfirmationCallout needs a confirmation, and is replaced each time
        /// that happens; CloseConfirmationCallout relies on it being set.
        /// </summary>
        private ConfirmationCalloutViewModel confirmationCalloutViewModel;

        private IEnumerable<ArchivePackage> archivePackages;

        protected ICalloutService CalloutService { get { return this.calloutService; } }

        protected IArchiveLoader ArchiveLoader { get { return this.archiveLoader; } }

        protected IConfirmationCalloutStatusManager ConfirmationCalloutStatusManager { get { return this.confirmationCalloutStatusManager; } }

        protected ConfirmationCalloutViewModel ConfirmationCalloutViewModel { get { return this.confirmationCalloutViewModel; } }

        protected IEnumerable<ArchivePackage> ArchivePackages
        {
            get
            {
                return this.archivePackages;
            }

            set
            {
                this.archivePackages = value;
            }
        }

        protected ConfirmationCalloutAwareViewModel(ICalloutService calloutService, IArchiveLoader archiveLoader, IConfirmationCalloutStatusManager confirmationCalloutStatusManager)
        {
            Guard.ArgumentIsNotNull(calloutService, () => calloutService);
            Guard.ArgumentIsNotNull(archiveLoader, () => archiveLoader);
            Guard.ArgumentIsNotNull(confirmationCalloutStatusManager, () => confirmationCalloutStatusManager);

            this.calloutService = calloutService;
            this.archiveLoader = archiveLoader;
            this.confirmationCalloutStatusManager = confirmationCalloutStatusManager;
        }

        protected void ShowConfirmationCallout()
        {
            // The two checks are separate scans. A Supported package that failed verification
            // still triggers the callout, and so does an unsupported package that verified. Only
            // when every package is Supported with Success, or the set is empty, does the else
            // branch hand the packages to the loader directly.
            if (this.ArchivePackages.Any(ap => ap.ArchiveValidationResult != ArchiveValidationResult.Supported) ||
                this.ArchivePackages.Any(ap => ap.ArchiveVerificationResult != VerifyResult.Success))
            {
                this.confirmationCalloutViewModel = new ConfirmationCalloutViewModel(this.calloutService, new DelegateCommand(this.IgnoreConfirmationCallout), new DelegateCommand(this.LoadConfirmationCallout), ArchivePackages);
                confirmationCalloutViewModel.ShowConfirmationCallout();
                confirmationCalloutStatusManager.IsConfirmationCalloutShown = true;
                // Callout is read only after the show call, so it must already be assigned by
                // then; a close started from the callout itself raises Closing and reaches
                // DirectCalloutClose.
                confirmationCalloutViewModel.Callout.Closing += this.CalloutClosing;
            }
            else
            {
                this.archiveLoader.UpdateArchives(this.ArchivePackages);
            }
        }

        private void CalloutClosing(object sender, CancelEventArgs e)
        {
            this.DirectCalloutClose();
        }

        /// <summary>
        /// Closes the current callout and clears the shared flag; the derived ignore and load
        /// handlers call this before updating the archives.
        /// </summary>
        protected void CloseConfirmationCallout()
        {
            this.confirmationCalloutViewModel.CloseConfirmationCallout();
            this.confirmationCalloutStatusManager.IsConfirmationCalloutShown = false;
        }

        protected abstract void IgnoreConfirmationCallout();

        protected abstract void LoadConfirmationCallout();

        protected abstract void DirectCalloutClose();
    }
}
