/*
 * View model bound to the confirmation callout view. It holds the packages and the ignore and load
 * commands supplied by the caller, and builds one display row per distinct package.
 * ShowConfirmationCallout must run before the view reads ConfirmationCallouts, because the rows
 * are built there and the view is then created with this instance as its data context.
 * IsValidSignature and IsNotValidSignature are recomputed from the packages on every read and are
 * always opposites. CloseConfirmationCallout closes through Callout, which has to be assigned
 * before it is called.
 */
namespace Telvimex.LabCore.ArchiveViewer.UI.ViewModels
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Windows.Input;

    using Telvimex.LabCore.ArchiveViewer.Contracts;
    using Telvimex.LabCore.ArchiveViewer.UI.Views;
    using Telvimex.LabCore.Security;
    using Telvimex.LabCore.UI;
    using Telvimex.LabCore.UI.Controls.CalloutService;
    using Telvimex.LabCore.UI.Renderer.ViewModels;

    /// <summary>
    /// This is the View Model for the Confirmation Callout. It creates the logic behind the graphical component
    /// Confirmation Callout.
    /// </summary>
    public class ConfirmationCalloutViewModel : ViewModelBase, ICalloutAware
    {
        private readonly ICalloutService calloutService;

        private readonly ICommand ignoreCommand;

        private readonly ICommand loadCommand;

        private readonly IEnumerable<ArchivePackage> archivePackages;

        /// <summary>
        /// Null until ShowConfirmationCallout runs; each call rebuilds it from the packages.
        /// </summary>
        private IEnumerable<ConfirmationCalloutModel> confirmationCallouts;

        public IEnumerable<ConfirmationCalloutModel> ConfirmationCallouts
        {
            get
            {
                return this.confirmationCallouts;
            }
        }

        public bool IsValidSignature
        {
            get
            {
                return this.VerifySignatureValidity;
            }
        }

        public bool IsNotValidSignature
        {
            get
            {
                return !this.VerifySignatureValidity;
            }
        }

        public ConfirmationCalloutViewModel(ICalloutService calloutService, ICommand ignoreCommand, ICommand loadCommand, IEnumerable<ArchivePackage> archivePackages)
        {
            Guard.ArgumentIsNotNull(calloutService, () => calloutService);
            Guard.ArgumentIsNotNull(ignoreCommand, () => ignoreCommand);
            Guard.ArgumentIsNotNull(loadCommand, () => loadCommand);
            Guard.ArgumentIsNotNull(archivePackages, () => archivePackages);

            this.calloutService = calloutService;
            this.ignoreCommand = ignoreCommand;
            this.loadCommand = loadCommand;
            this.archivePackages = archivePackages;
        }

        public ICallout Callout { get; set; }

        public void ShowConfirmationCallout()
        {
            // Rows are built before the view is created so that its first bindings already see
            // them.
            this.confirmationCallouts = this.CreateConfirmationCallouts();
            this.calloutService.ShowCallout(new ConfirmationCalloutView { DataContext = this }, true);
        }

        public ICommand IgnoreCommand
        {
            get
            {
                return this.ignoreCommand;
            }
        }

        public ICommand LoadCommand
        {
            get
            {
                return this.loadCommand;
            }
        }

        public void CloseConfirmationCallout()
        {
            this.Callout.Close();
        }

        /// <summary>
        /// Ids start at 1 and advance only when a row is added, and duplicates are found through
        /// Contains, using the row model's own equality. Example: for packages A, B and C, where
        /// B's row (built with id 2) equals A's, the result holds A with id 1 and C with id 2.
        /// </summary>
        private IEnumerable<ConfirmationCalloutModel> CreateConfirmationCallouts()
        {
            var confirmationCalloutsCreated = new List<ConfirmationCalloutModel>();
            var id = 1;

            foreach (var archivePackage in this.archivePackages)
            {
                var confirmationCallout = new ConfirmationCalloutModel { Id = id, FileName = archivePackage.Metadata.ArchiveName, Fingerprint = archivePackage.Fingerprint };
                // The status shown in a row comes from both the validation result and the
                // verification result of its package.
                confirmationCallout.SetStatusResult(archivePackage.ArchiveValidationResult, archivePackage.ArchiveVerificationResult);

                if (!confirmationCalloutsCreated.Contains(confirmationCallout))
                {
                    confirmationCalloutsCreated.Add(confirmationCallout);
                    id++;
                }
            }

            return confirmationCalloutsCreated;
        }

        /// <summary>
        /// When no package has a valid validation result, this is true if any package has one of
        /// the listed warning results and none has a failed signature or integrity check. Otherwise
        /// it is true only when every package's verification result is a valid signature.
        /// </summary>
        private bool VerifySignatureValidity
        {
            get
            {
                // When no package is Supported, the warning rule decides. Example: one package
                // with SignerCertificateChainWarning and one with IntegrityNotValidated give true;
                // adding a package with InvalidSignature gives false. An empty set makes All true
                // and every Any false, so the result is false. If even one package is Supported,
                // only verification counts: Success and Success give true, while Success plus any
                // other result gives false.
                if (this.archivePackages.All(ap => ap.ArchiveValidationResult != ArchiveValidationResult.Supported))
                {
                    return ((this.archivePackages.Any(ap => ap.ArchiveValidationResult == ArchiveValidationResult.SignerValidationWarning))
                        || (this.archivePackages.Any(ap => ap.ArchiveValidationResult == ArchiveValidationResult.SignerCertificateChainWarning))
                        || (this.archivePackages.Any(ap => ap.ArchiveValidationResult == ArchiveValidationResult.IntegrityNotValidated)))
                        && !(this.archivePackages.Any(ap => ap.ArchiveValidationResult == ArchiveValidationResult.InvalidSignature))
                        && !(this.archivePackages.Any(ap => ap.ArchiveValidationResult == ArchiveValidationResult.IntegrityCheckFailed));
                }

                return this.archivePackages.All(ap => ap.ArchiveVerificationResult == VerifyResult.Success);
            }
        }
    }
}
