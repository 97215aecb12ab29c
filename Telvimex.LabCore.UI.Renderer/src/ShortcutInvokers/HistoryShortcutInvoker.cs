using Telvimex.LabCore.Tracing;
using Telvimex.LabCore.UI.Navigation;
using Telvimex.LabCore.UI.Renderer.Shortcuts;
using Telvimex.LabCore.UI.Shortcuts;

namespace Telvimex.LabCore.UI.Renderer.ShortcutInvokers
{
    /// <summary>
    /// Invokes the shortcut actions related to the <see cref="INavigationService">History</see>.
    /// </summary>
    public class HistoryShortcutInvoker : IShortcutInvoker
    {
        INavigationService navigationService;
        ITracer tracer;

        /// <summary>
        /// Initializes a new <see cref="HistoryShortcutInvoker"/>.
        /// </summary>
        /// <exception cref="Telvimex.LabCore.GuardException">Thrown if <paramref name="navigationService"/> is <c>null</c>.</exception>
        public HistoryShortcutInvoker(INavigationService navigationService)
        {
            Guard.ArgumentIsNotNull(navigationService, () => navigationService);

            this.navigationService = navigationService;
            tracer = Tracer.Create<HistoryShortcutInvoker>();
        }

        /// <summary>
        /// Invokes the 'NavigateBack' action.
        /// </summary>
        /// <param name="sender">The sending object of type <see cref="IShortcutHandler"/>.</param>
        /// <param name="e">The shortcut key event args if an actual shortcut key was pressed;
        /// or empty arguments if the action was virtually triggered.</param>
        public void InvokeShortcutAction(object sender, ShortcutKeyEventArgs e)
        {
            // When there is no history to go back to, the shortcut does nothing and
            // GoBackCompleted is never called.
            if (navigationService.CanGoBack)
            {
                // Navigation runs asynchronously; this method returns before it finishes, and the
                // result is seen only in the callback.
                navigationService.BeginGoBack(GoBackCompleted);
            }
        }

        void GoBackCompleted(UI.Navigation.Journaling.IJournalExecutionResult result)
        {
            // Errors without a causing exception, and statuses other than Error, are not traced at
            // all.
            if (result.Status == UI.Navigation.Journaling.JournalExecutionStatus.Error && result.CausingException != null)
            {
                tracer.Error("An error occurred during processing of the shortcut for back navigation. " + result.CausingException.Message);
            }
        }
    }
}
