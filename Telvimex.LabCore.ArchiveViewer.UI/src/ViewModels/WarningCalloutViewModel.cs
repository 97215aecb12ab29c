/*
 * View model for the warning callout that holds the message text and the confirm and close
 * commands supplied by the caller, and exposes them for binding. ShowErrorCallout creates the view
 * with this instance as its data context, shows it through the callout service and returns the
 * callout so the caller can subscribe to its Closed event. Callout is not assigned in this class,
 * yet callers close the warning through it, so it must be set before they do.
 */
namespace Telvimex.LabCore.ArchiveViewer.UI.ViewModels
{
    using System.Linq.Expressions;
    using System.Windows.Input;

    using Telvimex.LabCore.ArchiveViewer.UI.Views;
    using Telvimex.LabCore.UI;
    using Telvimex.LabCore.UI.Controls.CalloutService;

    /// <summary>
    /// This is the View Model for the Warning Callout. It creates the logic behind the graphical component
    /// Warning Callout.
    /// </summary>
    public class WarningCalloutViewModel : ICalloutAware
    {
        private readonly ICalloutService calloutService;

        private readonly ICommand confirmCommand;

        private readonly ICommand closeCommand;

        private string calloutWarningMessage;

        public WarningCalloutViewModel(ICalloutService calloutService, ICommand confirmCommand, ICommand closeCommand, string calloutErrorMessage)
        {
            Guard.ArgumentIsNotNull(calloutService, () => calloutService);
            Guard.ArgumentIsNotNull(confirmCommand, () => confirmCommand);
            Guard.ArgumentIsNotNull(closeCommand, () => closeCommand);
            // A null message is rejected, while an empty one is accepted.
            Guard.ArgumentIsNotNull(calloutErrorMessage, () => calloutErrorMessage);

            this.calloutService = calloutService;
            this.confirmCommand = confirmCommand;
            this.closeCommand = closeCommand;

            this.calloutWarningMessage = calloutErrorMessage;
        }

        public ICallout Callout { get; set; }

        public ICommand ConfirmCommand
        {
            get
            {
                return this.confirmCommand;
            }
        }

        public ICommand CloseCommand
        {
            get
            {
                return this.closeCommand;
            }
        }

        public string CalloutWarningMessage
        {
            get
            {
                return this.calloutWarningMessage;
            }
        }

        public ICallout ShowErrorCallout()
        {
            return this.calloutService.ShowCallout(new WarningCalloutView { DataContext = this }, true);
        }
    }
}
