using System.Diagnostics.CodeAnalysis;
using System.Windows;
using Telvimex.LabCore.Activities;
using Telvimex.LabCore.UI.Controls.CalloutService;
using Telvimex.LabCore.UI.Controls.Controls;

namespace Telvimex.LabCore.UI.Controls
{
    /// <summary>
    /// An activity that can show the messageBox.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class TelvimexMessageBoxActivity : ActivityBase, IActivity<TelvimexMessageBoxReturnValue>
    {
        /// <summary>
        /// Gets the content of the message box.
        /// </summary>
        /// <value>The content of the message box.</value>
        public object MessageBoxContent { get; private set; }

        /// <summary>
        /// Gets the title.
        /// </summary>
        /// <value>The title.</value>
        public string Title { get; private set; }

        /// <summary>
        /// Gets or sets the message box button.
        /// </summary>
        /// <value>The message box button.</value>
        public TelvimexMessageBoxButton MessageBoxButton { get; set; }

        /// <summary>
        /// Gets or sets the target FrameworkElement. Can be null.
        /// </summary>
        /// <value>
        /// The target.
        /// </value>
        public FrameworkElement Target { get; set; }

        /// <summary>
        /// Gets or sets the the hotspot Id corresponding to the target FrameworkElement. Can be null.
        /// </summary>
        /// <value>
        /// The annotatedTarget.
        /// </value>
        public string AnnotatedTarget { get; set; }

        /// <summary>
        /// Gets the result.
        /// </summary>
        /// <value>The result.</value>
        public TelvimexMessageBoxReturnValue Result { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether the activity shoud be auto canceled in case of result or Cancel.
        /// </summary>
        /// <value><c>true</c> if auto cancel in Result.Cancel; otherwise keeps running, <c>false</c></value>
        public bool AutoCancel { get; set; }

        /// <summary>
        /// Gets or sets the HideOnLock value for the messagebox.
        /// </summary>
        public bool? HideOnLock { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="TelvimexMessageBoxActivity" /> class.
        /// </summary>
        /// <param name="messageBoxContent">Content of the message box.</param>
        /// <param name="title">The title.</param>
        /// <param name="messageBoxButton">The message box button.</param>
        public TelvimexMessageBoxActivity(object messageBoxContent, string title, TelvimexMessageBoxButton messageBoxButton = TelvimexMessageBoxButton.Confirm)
        {
            Telvimex.LabCore.Guard.ArgumentIsNotNull(messageBoxContent, () => messageBoxContent);
            MessageBoxContent = messageBoxContent;
            Title = title;
            MessageBoxButton = messageBoxButton;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TelvimexMessageBoxActivity" /> class.
        /// </summary>
        /// <param name="messageBoxContent">Content of the message box.</param>
        public TelvimexMessageBoxActivity(object messageBoxContent)
        {
            Telvimex.LabCore.Guard.ArgumentIsNotNull(messageBoxContent, () => messageBoxContent);
            MessageBoxContent = messageBoxContent;
            // Empty rather than null, so the service always receives a title string.
            Title = string.Empty;
            MessageBoxButton = TelvimexMessageBoxButton.Confirm;
        }

        /// <summary>
        /// Execute the activity.
        /// </summary>
        /// <param name="context">The <see cref="ActivityContext"/> to execute the activity in.</param>
        public override void Execute(ActivityContext context)
        {
            var calloutService = Telvimex.LabCore.ServiceLocator.Current.Resolve<ICalloutService>();
            ICallout callout;
            // A hotspot id takes precedence over Target when both are set. Target may be null, in
            // which case the callout has no anchor element.
            if (AnnotatedTarget != null)
            {
                callout = calloutService.ShowMessageBox(MessageBoxContent, Title, MessageBoxButton, OnResult, AnnotatedTarget, true);
            }
            else
            {
                callout = calloutService.ShowMessageBox(MessageBoxContent, Title, MessageBoxButton, OnResult, Target, true);
            }
            // When null, the callout keeps the HideOnLock value the service gave it.
            if (HideOnLock != null)
            {
                callout.HideOnLock = (bool)HideOnLock;
            }
        }

        private void OnResult(object sender, TelvimexMessageBoxEventArgs e)
        {
            Result = e.Result;
            // Reports cancellation only when AutoCancel is on and the user chose Cancel. For
            // example, AutoCancel true with Cancel gives true, and AutoCancel true with Confirm
            // gives false.
            bool autoCancel = AutoCancel && Result == TelvimexMessageBoxReturnValue.Cancel;
            RaiseCompletedEvent(autoCancel);
        }
    }
}
