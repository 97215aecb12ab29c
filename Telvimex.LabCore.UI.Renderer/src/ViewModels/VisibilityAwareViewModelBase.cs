namespace Telvimex.LabCore.UI.Renderer.ViewModels
{
    using System;
    using System.Linq.Expressions;

#pragma warning disable 618
    /// <summary>
    /// This view model base tracks whether the view model is currently visible.
    /// </summary>
    [Obsolete("This view model base is deprecated and will be removed. Instead implement ISensitiveInformationAware in viewmodels to hide sensitive data in screen captures.")]
    public class VisibilityAwareViewModelBase : ViewModelBase, IActivePanelAware, IDisposable
    {
        private bool isPanelActive;
        private bool isNavigated;
        private bool isVisible;
        private bool isDisposed;
        private bool isDisposing;

        /// <inheritdoc />
        public override void OnNavigatedTo()
        {
            // The base runs before the view model counts as navigated, so IsVisible can only
            // become true after the base navigation logic has run.
            base.OnNavigatedTo();
            this.IsNavigated = true;
        }

        /// <inheritdoc />
        public override void OnNavigatedFrom()
        {
            // This is the reverse order of OnNavigatedTo: IsVisible drops to false before the base
            // navigation-away logic runs.
            this.IsNavigated = false;
            base.OnNavigatedFrom();
        }

        /// <summary>
        /// Indicates if this view model is active at the moment. Used to determine the value of IsVisible.
        /// </summary>
        public bool IsNavigated
        {
            get { return this.isNavigated; }

            set
            {
                // There is no equality check here. Every assignment recomputes IsVisible, but
                // notification only happens when the result actually changes.
                this.isNavigated = value;
                this.UpdateLiveState();
            }
        }

        /// <summary>
        /// The view model must support this property an tell if it is the panel which is currently active. Otherwise the IsVisible property cannot work properly.
        /// </summary>
        public bool IsPanelActive
        {
            get
            {
                return this.isPanelActive;
            }

            set
            {
                this.isPanelActive = value;
                this.UpdateLiveState();
            }
        }

        /// <summary>
        /// This function determines the value of IsVisible.
        /// </summary>
        private void UpdateLiveState()
        {
            // All four conditions must hold. isDisposing is never reset, so once Dispose has
            // started IsVisible can never become true again.
            this.IsVisible = this.IsNavigated && this.IsPanelActive && !this.isDisposed && !this.isDisposing;
        }

        /// <summary>
        /// This property indicates whether the view model is visible for screen capture.
        /// It depends on IsNavigated and IsPanelActive.
        /// </summary>
        public bool IsVisible
        {
            get
            {
                return this.isVisible;
            }

            private set
            {
                // Repeated assignments of the same value raise nothing, so VisibilityUpdated and
                // PropertyChanged fire once per real transition.
                if (this.isVisible != value)
                {
                    this.isVisible = value;
                    // Overrides see the new value before PropertyChanged listeners are notified.
                    this.VisibilityUpdated();
                    this.OnPropertyChanged(() => this.IsVisible);
                }
            }
        }

        /// <summary>
        /// This method is called when the IsVisible property is updated.
        /// </summary>
        protected virtual void VisibilityUpdated()
        {
        }

        /// <summary>
        /// Disposes this view model and releases its resources.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// This method must be called during App Shutdown as soon as the VM is not needed anymore.
        /// </summary>
        /// <param name="disposing">This argument is left out for common dispose pattern conformity.</param>
        protected virtual void Dispose(bool disposing)
        {
            // Only the first call has any effect.
            if (!this.isDisposed)
            {
                // This flag is set before the recompute so UpdateLiveState yields false. That
                // pushes a visible view model to hidden and fires VisibilityUpdated one last time.
                this.isDisposing = true;
                if (disposing)
                {
                    this.UpdateLiveState();
                }

                // This is set even when disposing is false, but in that case no visibility change
                // is raised.
                this.isDisposed = true;
            }
        }
    }
#pragma warning restore 618
}
