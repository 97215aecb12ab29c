using System;

namespace Telvimex.LabCore.UI.Renderer.AccessMode
{
    /// <summary>
    /// Type of operation mode.
    /// </summary>
    public class UserAccessOperationMode : IUserAccessOperationMode
    {
        private UserAccessOperationModeType operationMode;
        private string restrictedLogOnMessage;
        private string restrictedLogOffMessage;
        private string restrictedLockScreenMessage;

        /// <summary>
        /// Initializes a new instance of the <see cref="UserAccessOperationMode"/> class.
        /// </summary>
        public UserAccessOperationMode()
        {
            // Read from the resources once, in the culture current at construction; a later
            // culture change does not update these messages.
            RestrictedLogOnMessage = Renderer.Messages.RestrcitedLogOnMessage;
            RestrictedLogOffMessage = Renderer.Messages.RestrcitedLogOffMessage;
            RestrictedLockScreenMessage = Renderer.Messages.RestrictedLockScreenMessage;
        }

        /// <summary>
        /// Occurs when operation mode changed.
        /// </summary>
        public event EventHandler<EventArgs> OperationModeChanged;

        /// <summary>
        /// Gets or sets the message when restcited logon.
        /// </summary>
        /// <value>The restricted logon message.</value>
        public String RestrictedLogOnMessage
        {
            get
            {
                return restrictedLogOnMessage;
            }

            set
            {
                restrictedLogOnMessage = value;
                // Every set raises OperationModeChanged, even when the value is unchanged, so one
                // event covers changes to all four properties and listeners re-read them.
                OnUserAcessOperationModeChanged(new EventArgs());
            }
        }

        /// <summary>
        /// Gets or sets the message when restcited logoff.
        /// </summary>
        /// <value>The restricted logoff message.</value>
        public String RestrictedLogOffMessage
        {
            get
            {
                return restrictedLogOffMessage;
            }

            set
            {
                restrictedLogOffMessage = value;
                OnUserAcessOperationModeChanged(new EventArgs());
            }
        }

        /// <summary>
        /// Gets or sets the restricted lock screen message.
        /// </summary>
        /// <value>The restricted lock screen message.</value>
        public String RestrictedLockScreenMessage
        {
            get
            {
                return restrictedLockScreenMessage;
            }

            set
            {
                restrictedLockScreenMessage = value;
                OnUserAcessOperationModeChanged(new EventArgs());
            }
        }

        /// <summary>
        /// Gets or sets the operation mode.
        /// </summary>
        /// <value>The operation mode.</value>
        public UserAccessOperationModeType OperationMode
        {
            get
            {
                return operationMode;
            }

            set
            {
                operationMode = value;
                OnUserAcessOperationModeChanged(new EventArgs());
            }
        }

        /// <summary>
        /// Called when [operation mode changed].
        /// </summary>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void OnUserAcessOperationModeChanged(EventArgs e)
        {
            // Copy the delegate first so a handler removed between the null check and the call
            // cannot leave a null invocation.
            EventHandler<EventArgs> localHandler = OperationModeChanged;
            if (localHandler != null)
            {
                // Handlers run synchronously on the setter's thread, before the setter returns.
                localHandler(this, e);
            }
        }

    }
}
