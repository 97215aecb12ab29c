using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Microsoft.Practices.Unity;
using Telvimex.LabCore.Activities;
using Telvimex.LabCore.Collections;
using Telvimex.LabCore.UI.Configuration;
using Telvimex.LabCore.UI.Renderer.ContentTargetArea;
using Telvimex.LabCore.UI.Renderer.Kiosk;
using Telvimex.LabCore.UI.Renderer.NavigationMenu;
using Telvimex.LabCore.UI.Renderer.PanelConduction;
using Telvimex.LabCore.UI.Renderer.PositiveFeedbackIndicator;
using Telvimex.LabCore.Tracing;
using Telvimex.LabCore.UI.ActionRequesters;
using Telvimex.LabCore.UI.Controls.Controls;
using Telvimex.LabCore.UI.Controls.Hotspots;
using Telvimex.LabCore.UI.Navigation;
using Telvimex.LabCore.UI.Renderer.Transaction;
using Telvimex.LabCore.UI.Controls.CalloutService;
using Telvimex.LabCore.UI.Shell;

namespace Telvimex.LabCore.UI.Renderer
{
    /// <summary>
    /// Shell-wide service that resets panels and the navigation journal, sets cursors, closes kiosk
    /// sessions after confirmation, shows positive feedback capped at four items, and exposes the
    /// shell lock state.
    /// </summary>
    public class ShellService : IShellService, IDisposable
    {
        #region private members

        private readonly IEditingService editingService;
        private readonly ForwardingNavigationTarget navigationTarget;
        private readonly INavigationService navigationService;
        private readonly IShellModel shellModel;
        private readonly IPositiveFeedbackListModel feedbackModel;
        private readonly INavigationMenuModel navigationMenuModel;
        private readonly IPendingActionService pendingActionService;
        private readonly ICalloutService calloutService;

        /// <summary>
        /// Prevents adding items once the application has shut down.
        /// </summary>
        private bool disposed;

        private bool isApplicationResetting;
        private ICallout closeCallout;
        
        #endregion

        #region constructors

        /// <summary>
        /// Constructs a ShellService.
        /// </summary>      
        /// <param name="interactionModeInfo"></param>
        /// <param name="navigationService">A navigationservice to use for the reset.</param>
        /// <param name="editingService">The services from which to fetch the model details about whether the shell is currently editing stuff.</param>
        /// <param name="navigationMenuModel">A vital component of the shell Status columns or Navigation Menu.</param>
        /// <param name="feedbackModel">A vital component of the shell : the Status column with negative or positive feedback.</param>
        /// <param name="pendingActionService">A service to use for reporting pending actions.</param>
        /// <param name="shellModel">The shell model.</param>
        /// <param name="calloutService">A service to use for showing introductory callouts.</param>
        /// <param name="navigationTarget">A navigation target.</param>
        public ShellService(ForwardingNavigationTarget navigationTarget,IEditingService editingService,
            IPendingActionService pendingActionService, ICalloutService calloutService,
            INavigationService navigationService,IInteractionModeInfo interactionModeInfo,
            [Dependency("Telvimex.LabCore.UI.Renderer.Internal")] INavigationMenuModel navigationMenuModel,
            [Dependency("Telvimex.LabCore.UI.Renderer.Internal")] IPositiveFeedbackListModel feedbackModel,
            [Dependency("Telvimex.LabCore.UI.Renderer.Internal")] IShellModel shellModel)
        {            
            Guard.ArgumentIsNotNull(navigationTarget, () => navigationTarget);
            Guard.ArgumentIsNotNull(editingService, () => editingService);
            Guard.ArgumentIsNotNull(interactionModeInfo, () => interactionModeInfo);
            Guard.ArgumentIsNotNull(navigationService, () => navigationService);
            Guard.ArgumentIsNotNull(navigationMenuModel, () => navigationMenuModel);
            Guard.ArgumentIsNotNull(feedbackModel, () => feedbackModel);
            Guard.ArgumentIsNotNull(shellModel, () => shellModel);
            Guard.ArgumentIsNotNull(pendingActionService, () => pendingActionService);
            Guard.ArgumentIsNotNull(calloutService, () => calloutService);

           
            this.navigationTarget = navigationTarget;
            this.editingService = editingService;
            this.navigationService = navigationService;
            this.navigationMenuModel = navigationMenuModel;
            this.feedbackModel = feedbackModel;
            this.shellModel = shellModel;
            this.pendingActionService = pendingActionService;
            this.calloutService = calloutService;

            // The interaction mode is read once at construction. Later changes to
            // interactionModeInfo are not reflected here.
            InteractionMode = interactionModeInfo.InteractionMode;
        }

        #endregion

        #region public methods

        /// <summary>
        /// Begins a reset of panels within this shell.
        /// </summary>
        /// <remarks>
        /// Resets to both the shell's environment <see cref="INavigationService.InitialRoute"/> and route stack.
        /// </remarks>
        /// <param name="callback">Callback when complete.</param>
        public void BeginResetPanels(AsyncOperationCallback callback)
        {
            Guard.ArgumentIsNotNull(callback, () => callback);

            // Only one reset may run at a time, and a second call throws until the first one
            // completes. The flag is cleared in ResetActivities before the final navigation and
            // again in ResetCompleted.
            if (IsApplicationResetting)
            {
                throw new InvalidOperationException("Application is already being reset");
            }

            // Setting the flag turns on tab-switch suppression on the navigation target, so tabs
            // do not switch while panels are being reset.
            IsApplicationResetting = true;
            
            ActivityRunner.Execute(ResetActivities(), context => ResetCompleted(callback, context));
        }

        /// <summary>
        /// Changes the current mouse cursor setting.
        /// </summary>
        /// <param name="target">The target for the cursorder. If <c>null</c> is provided the shell itself will be used.</param>
        /// <param name="newCursor">The cursor to set for the given target.</param>        
        public void ChangeMouseCursor(object target,Cursor newCursor)
        {
            if (target == null)
            {
                // A null target means the application root visual. If that is not a
                // FrameworkElement, the cursor is left unchanged.
                var shell = UIApplication.Current.RootVisual as FrameworkElement;
                if (shell != null)
                {
                    shell.Cursor = newCursor;
                }
                return;
            }

            // A string target is treated as a hotspot key. FrameworkElement targets are set
            // directly, and targets of any other type are ignored.
            if (target.GetType().Equals(typeof(string)))
            {
                var key = (string)target;
                FrameworkElement hotspot = HotspotManager.TryGet(key);
                if (hotspot != null)
                {
                    hotspot.Cursor = newCursor;
                }
            }
            else if (typeof(FrameworkElement).IsAssignableFrom(target.GetType()))
            {
                ((FrameworkElement) target).Cursor = newCursor;
            }
        }

        public void CloseSession()
        {
            // Closing is only possible from a kiosk main window. Any other window only logs a
            // warning and nothing else happens.
            IKioskWindow window = UIApplication.Current.MainWindow as IKioskWindow;

            if (window == null)
            {
                Tracer.Warning("Closing the session is only possible using a kiosk window.");
                return;
            }

            window.CloseSession();
        }               

        #endregion

        #region private methods

        private static ITracer Tracer
        {
            get
            {
                // A tracer is created on each access rather than cached.
                return Telvimex.LabCore.Tracing.Tracer.Create<ShellService>();
            }
        }

        private bool IsApplicationResetting
        {
            get
            {
                return this.isApplicationResetting;
            }
            set
            {
                // The target is touched only when the value actually changes, so clearing the flag
                // twice during one reset calls DisableSuppressTabSwitches only once.
                if (this.isApplicationResetting != value)
                {
                    this.isApplicationResetting = value;

                    if (value)
                    {
                        navigationTarget.EnableSuppressTabSwitches();
                    }
                    else
                    {
                        navigationTarget.DisableSuppressTabSwitches();
                    }
                }
            }
        }

        private void ResetCompleted(AsyncOperationCallback callback, ActivityContext c)
        {
            IsApplicationResetting = false;

            // A context error takes precedence. A cancellation with no error becomes a
            // NavigationCanceledException, and a null exception means success.
            callback.Invoke(new AsyncOperationResult(c.Error ?? (c.IsExecutionCanceled ? (Exception) new NavigationCanceledException("Operation was canceled.") : null)));
        }

        /// <summary>
        /// Creates a enumerator that returns activities to reset both the shell environment and the shell's primary display panel.
        /// </summary>        
        /// <returns>Enumerator.</returns>
        private IEnumerable<IActivity> ResetActivities()
        {
            Telvimex.LabCore.UI.ActionRequesters.ActionRequester requester = Telvimex.LabCore.UI.ActionRequesters.ActionRequester.Unknown;
            IActivity<bool> editingActivity = editingService.EnsureNotEditingActivity(requester);

            // Yielding lets the runner finish the editing activity before its Result is read
            // below.
            yield return editingActivity; // wait to exit editing mode

            // Sub-targets are reset only when editing mode was left. Otherwise the reset is
            // canceled.
            if (editingActivity.Result)
            {
                foreach (ITabNavigationTarget target in navigationTarget.SubTargets)
                {
                    // capture loop variable for the async closure
                    ITabNavigationTarget t = target;
                   
                    yield return new AsyncActionActivity(t.Reset);
                }
            }
            else
            {
                // cancel the reset
                Activity.Cancel();
            }

            // Clearing the flag here means tab switches are no longer suppressed when the
            // navigation to the initial route runs.
            IsApplicationResetting = false;

            // reset the navigation journal
            navigationService.ResetJournal();                   

            yield return new NavigateActivity(navigationService, Request.WithJournalingEnabled(Request.For(navigationTarget.InitialBaseRoute),  true));
        }

        #region feedback

        public void ShowPositiveFeedback(string text)
        {
            ShowPositiveFeedback(new PositiveFeedbackArgs
            {
                Text = text
            });
        }

        public void ShowPositiveFeedback(string text, string additionalText)
        {
            ShowPositiveFeedback(new PositiveFeedbackArgs
            {
                Text = text,
                AdditionalText = additionalText
            });
        }

        public IPositiveFeedbackItem ShowPositiveFeedback(PositiveFeedbackArgs args)
        {
            Guard.ArgumentIsNotNull(args, () => args);
            // Feedback is refused once the service is disposed. This is the only public member
            // that checks the disposed flag.
            EnsureNotDisposed();

            PositiveFeedbackItem item;

            //if a message identifier is given, try to add a count to an existing feedback item
            if (!string.IsNullOrEmpty(args.MessageIdentifier))
            {
                // Items that are collapsing are skipped, so a repeated message whose earlier item
                // is fading out gets a fresh item instead of a higher count.
                var matchingItem = feedbackModel.Items.FirstOrDefault(i => i.IsCollapsing == false && i.MessageId == args.MessageIdentifier);

                if (matchingItem != null)
                {
                    // The count grows with each repeat, and the texts are replaced by the latest
                    // message.
                    matchingItem.Count = matchingItem.Count + 1;
                    matchingItem.Text = args.Text;
                    matchingItem.AdditionalText = args.AdditionalText;

                    item = matchingItem;
                }
                else
                {
                    item = new PositiveFeedbackItem(args.MessageIdentifier) { Text = args.Text, AdditionalText = args.AdditionalText };

                    feedbackModel.Items.Add(item);
                }
            }
            else
            {
                item = new PositiveFeedbackItem
                           {
                               Text = args.Text,
                               AdditionalText = args.AdditionalText,
                           };

                feedbackModel.Items.Add(item);
            }

            //to prevent the feedback ui from showing too many items, the oldes ones will be removed and faded out
            if (feedbackModel.Items.Count > 4)
            {
                // The oldest items come first and are closed. For example, with 6 items, the first
                // 2 are closed and the newest 4 stay.
                feedbackModel.Items.Take((feedbackModel.Items.Count - 4)).ForEach(i => i.Close());
            }

            return item;
        }

        public void OpenNavigationMenu()
        {
            navigationMenuModel.IsOpen = true;
        }
        
        public bool IsLocked
        {
            get { return shellModel.IsLocked; }
        }

        public InteractionModeKind InteractionMode { get; private set; }

        public event EventHandler<ShellLockEventArgs> IsLockedChanged
        {
            // Handlers are attached directly to the shell model, so they stay subscribed there
            // independently of this service.
            add { shellModel.IsLockedChanged += value; }
            remove { shellModel.IsLockedChanged -= value; }
        }

        #endregion

        #endregion

        /// <summary>
        /// Requests log off.
        /// 
        /// </summary>
        public void CloseRequest()
        {
            var requestOrigin = ActionRequester.Unknown;
            // The close dialog is shown only after the pending-action check succeeds. Both
            // outcomes are handled in LogOffErrorHandling.
            ActivityRunner.Execute((IActivity)pendingActionService.EnsureNoPendingActionActivity(requestOrigin), LogOffErrorHandling);
        }

        private void LogOffErrorHandling(ActivityContext context)
        {
            if (!context.IsSuccess)
            {
                // Pending actions block the close. HideOnLock is false so the error message stays
                // visible even when the shell locks.
                var message = calloutService.ShowCallout(Messages.PendingActionsErrorMessage, false);
                message.HideOnLock = false;
            }
            else
            {
                // The stored callout keeps a second close dialog from opening while one is still
                // showing.
                if (closeCallout == null)
                {
                    closeCallout = calloutService.ShowMessageBox(Messages.CloseDialogText, Messages.CloseDialogTitle, TelvimexMessageBoxButton.YesNo, ReturnCallback, string.Empty, false);
                }
            }
        }

        private void ReturnCallback(object sender, TelvimexMessageBoxEventArgs telvimexMessageBoxEventArgs)
        {
            if(telvimexMessageBoxEventArgs.Result == TelvimexMessageBoxReturnValue.Yes)
            {
                CloseSession();
            }

          // This is cleared whatever the answer, so a later close request can show the dialog
          // again.
          closeCallout = null;
          
        }

        #region IDisposable implementation

        /// <summary>
        /// Abstract any public operations to run <see cref="EnsureNotDisposed"/>.
        /// </summary>
        /// <exception cref="ObjectDisposedException">Is thrown when an attempt to access a disposed object is made.</exception>
        private void EnsureNotDisposed()
        {
            if (this.disposed)
            {
                throw new ObjectDisposedException(GetType().ToString(), "An attempt was made to access a disposed shell service.");
            }
        }

        /// <summary>
        /// Release resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Release resources.
        /// </summary>
        /// <param name="disposing">Whether to immediately release resources (cannot be run from finalization thread) or run at next garbage collection.</param>
        protected virtual void Dispose(bool disposing)
        {
            // Dispose only sets the flag, and repeated calls have no further effect.
            if (!this.disposed)
            {
                this.disposed = true;
            }
        }

        #endregion
    }
}
