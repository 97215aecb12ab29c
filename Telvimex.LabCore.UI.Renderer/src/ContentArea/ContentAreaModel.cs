using System;

namespace Telvimex.LabCore.UI.Renderer.ContentArea
{
    /// <summary>
    /// Default content area model implementation.
    /// </summary>
    public class ContentAreaModel : IContentAreaModel
    {
        private bool isLocked;

        /// <summary>
        /// Gets and sets whether the content area is locked.
        /// </summary>
        public bool IsLocked
        {
            get
            {
                return isLocked;
            }
            set
            {
                // Setting the same value again raises no event, so listeners only hear of real
                // changes.
                if (isLocked != value)
                {
                    isLocked = value;
                    // The field is updated before notifying, so handlers reading IsLocked see the
                    // new state.
                    OnIsLockChanged(value);
                }
            }
        }

        private void OnIsLockChanged(bool value)
        {
            // Copying the delegate to a local first means a subscriber removed on another thread
            // between the null check and the call cannot cause a null reference.
            var handler = IsLockedChanged;

            if (handler != null)
            {
                handler(this, new IsLockedChangedEventArgs(value));
            }
        }

        /// <summary>
        /// Occurs when <see cref="IsLocked"/> has changed.
        /// </summary>
        public event EventHandler<IsLockedChangedEventArgs> IsLockedChanged;
    }
}
