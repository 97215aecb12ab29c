namespace Telvimex.LC120.InstrumentManager.Controls {
    using System;
    using System.Threading;

    using Telvimex.LC120.InstrumentManager.Resources;

    /// <summary>
    /// Implement progress control.
    /// </summary>
    public partial class ProgressControl : ProgressControlBase {
        /// <summary>
        /// May be null until a caller assigns one, and is set to null again when the control is
        /// disposed; IsCancelled then reports the disposed control as cancelled.
        /// </summary>
        private CancellationTokenSource cancellationSource;

        /// <summary>
        /// Set by Stop and cleared by Start; while true the cancel button stays disabled.
        /// </summary>
        private bool done;

        /// <summary>
        /// Set by SetError and cleared only by SetInfoText, so an error keeps cancel disabled until
        /// new info text arrives.
        /// </summary>
        private bool isError;


        /// <summary>
        /// Initializes a new instance of the <see cref="ProgressControl"/> class.
        /// </summary>
        public ProgressControl() {
            this.InitializeComponent();

            // Add logic to handle cancel button press.
            this.btnCancel.Click += this.CancelClick;
            this.done = false;
            // With no cancellation source yet, this leaves the cancel button disabled.
            this.SetCancelAvailability();

            // Cancel pending work when the control is disposed.
            this.Disposed += this.ProgressControlDisposed;
        }

        /// <see cref="IProgressControl.CancellationSource"/>
        public override CancellationTokenSource CancellationSource {
            get {
                return this.cancellationSource;
            }

            set {
                this.cancellationSource = value;
                // Reassigning the source re-evaluates the button, so a fresh source can enable
                // cancel again.
                this.SetCancelAvailability();
            }
        }

        /// <see cref="IProgressControl.IsCancellable"/>
        public override bool IsCancellable {
            get {
                // Cancel is offered only when there is no error, the work is not done, a source
                // exists, it has not been cancelled yet, and its token can actually be cancelled.
                return ( !this.isError && ( !this.done && ( this.CancellationSource != null && !this.cancellationSource.Token.IsCancellationRequested ) ) ) &&
                    this.CancellationSource.Token.CanBeCanceled;
            }
        }

        /// <see cref="IProgressControl.IsCancelled"/>
        public override bool IsCancelled {
            get {
                // Without a source, work counts as cancelled only once the control is disposed.
                CancellationTokenSource source = this.cancellationSource;
                return source == null ? this.IsDisposed : source.Token.IsCancellationRequested;
            }
        }

        /// <see cref="IProgressControl.IsDone"/>
        public override bool IsDone {
            get {
                return this.done;
            }
        }

        /// <see cref="IProgressControl.IsError"/>
        public override bool IsError {
            get {
                return this.isError;
            }
        }

        /// <see cref="IProgressControl.Maximum"/>
        public override int Maximum {
            get {
                return this.progressBarControl.Properties.Maximum;
            }

            set {
                this.progressBarControl.Properties.Maximum = value;
            }
        }


        /// <see cref="IProgressControl.Title"/>
        public override string Title {
            get;
            set;
        }


        /// <see cref="IProgressControl.Cancel"/>
        public override void Cancel() {
            if ( this.IsCancellable ) {
                // Check whether cancellation is requested before.
                if ( this.cancellationSource.Token.CanBeCanceled &&
                    !this.cancellationSource.Token.IsCancellationRequested ) {
                    // Cancel runs only once per source, so the marker below is added at most once
                    // even on repeated clicks.
                    this.cancellationSource.Cancel();
                    // The prefix check keeps the marker from stacking, for example
                    // "[Cancelled][Cancelled]text".
                    if ( !lblInfoLine2.Text.StartsWith("[Cancelled]", StringComparison.Ordinal) ) {
                        this.lblInfoLine2.Text = "[Cancelled]" + this.lblInfoLine2.Text;
                        this.lblInfoLine2.ToolTip = this.lblInfoLine2.Text;
                        // Cancelling clears any shown error so line 1 does not keep reporting a
                        // failure after the user stopped the work.
                        this.dxErrorProvider1.SetError(this.lblInfoLine1, null);
                        this.lblInfoLine1.Text = string.Empty;
                        this.lblInfoLine1.ToolTip = string.Empty;
                    }

                    this.Refresh();
                }
            }

            // Runs even when nothing was cancelled, so the button state is always brought up to
            // date; after a cancel it becomes disabled.
            this.SetCancelAvailability();
        }

        /// <see cref="IProgressControl.SetActualProgress"/>
        public override void SetActualProgress(int value) {
            this.progressBarControl.Position = value;
        }

        /// <see cref="IProgressControl.SetError"/>
        public override void SetError(string errorText, bool isComException) {
            // Errors reported after cancellation are ignored, keeping the "[Cancelled]" text in
            // place.
            if ( !this.IsCancelled ) {
                if ( isComException ) {
                    // For communication errors the generic message goes on line 1, the specific
                    // text on line 2, and both lines share a tooltip combining them.
                    string toolTip = InstrumentManagerResource.GenericCommunicationErrorText + Environment.NewLine + errorText;

                    // Generic communication error message to be shown in the first line.
                    this.dxErrorProvider1.SetError(this.lblInfoLine1, toolTip);
                    this.lblInfoLine1.Text = InstrumentManagerResource.GenericCommunicationErrorText;
                    this.lblInfoLine1.ToolTip = toolTip;

                    // Error text to be shown in the second line.
                    this.lblInfoLine2.Text = errorText;
                    this.lblInfoLine2.ToolTip = toolTip;
                } else {
                    // Error text to be shown in the first line.
                    this.dxErrorProvider1.SetError(this.lblInfoLine1, errorText);
                    this.lblInfoLine1.Text = errorText;
                    this.lblInfoLine1.ToolTip = errorText;

                    // Nothing to say in the second line.
                    this.lblInfoLine2.Text = string.Empty;
                    this.lblInfoLine2.ToolTip = string.Empty;
                }

                // Marking the error disables cancel; only SetInfoText clears it again.
                this.isError = true;
                this.SetCancelAvailability();
            }
        }

        /// <see cref="IProgressControl.SetInfoText"/>
        public override void SetInfoText(string infoText) {
            // Set our text.
            this.lblInfoLine2.Text = infoText;
            this.lblInfoLine2.ToolTip = infoText;

            // Clear errors
            this.dxErrorProvider1.SetError(this.lblInfoLine1, null);
            this.lblInfoLine1.Text = string.Empty;
            this.lblInfoLine1.ToolTip = string.Empty;
            // New info text means progress has resumed, so the error state is dropped and cancel
            // may be offered again.
            this.isError = false;
            this.SetCancelAvailability();
        }

        /// <see cref="IProgressControl.Start"/>
        public override void Start() {
            this.done = false;
            this.SetCancelAvailability();
        }

        /// <see cref="IProgressControl.Stop"/>
        public override void Stop() {
            this.done = true;
            this.SetCancelAvailability();
        }

        /// <summary>
        /// Change the enabled state of cancel button.
        /// </summary>
        private void SetCancelAvailability() {
            this.btnCancel.Enabled = this.IsCancellable;
            // Refresh repaints at once, so the button state shows even while the UI thread is
            // busy.
            this.Refresh();
        }

        /// <summary>
        /// Handle cancel button press event.
        /// </summary>
        /// <param name="sender">sender.</param>
        /// <param name="e">event argument param.</param>
        private void CancelClick(object sender, EventArgs e) {
            this.Cancel();
        }


        /// <summary>
        /// Handle the disposed event of the control.
        /// </summary>
        /// <param name="sender">sender.</param>
        /// <param name="e">event argument param.</param>
        private void ProgressControlDisposed(object sender, EventArgs e) {
            // Cancels pending work when the control goes away, so no operation keeps running for a
            // control that no longer exists; a source that was already cancelled is left assigned.
            if ( this.cancellationSource != null && !this.cancellationSource.IsCancellationRequested ) {
                this.cancellationSource.Cancel();
                this.cancellationSource = null;
            }
        }
    }
}
