namespace Telvimex.LabCore.UI.Renderer.ToolBarArea
{
    using System;

    /// <summary>
    /// The tool bar lock model.
    /// </summary>
    public class ToolBarLockModel : IToolBarLockModel
    {
        #region Fields

        /// <summary>
        /// The is locked.
        /// </summary>
        private bool isLocked;

        #endregion

        #region Public Properties

        /// <summary>
        /// The is locked.
        /// </summary>
        public bool IsLocked
        {
            get
            {
                return this.isLocked;
            }

            set
            {
                // Setting the same value raises no event.
                if (this.isLocked != value)
                {
                    this.isLocked = value;
                    this.OnIsToolBarLockChanged(value);
                }
            }
        }

        #endregion

        #region Public Events 

        /// <summary>
        /// The is locked changed.
        /// </summary>
        public event EventHandler<IsLockedChangedEventArgs> IsLockedChanged;

        #endregion

        #region Methods 

        /// <summary>
        /// Called when the tool bar lock changed.
        /// </summary>
        /// <param name="value">The value.</param>
        private void OnIsToolBarLockChanged(bool value)
        {
            // The handler is copied to a local, so an unsubscribe between the null check and the
            // call cannot cause a NullReferenceException.
            var handler = this.IsLockedChanged;
            if (handler != null)
            {
                handler(this, new IsLockedChangedEventArgs(value));
            }
        }

        #endregion
    }
}
