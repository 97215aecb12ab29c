namespace Telvimex.LC120.InstrumentManager.Controls {
    using System;
    using System.Threading;
    using Telvimex.LC120.InstrumentManager.Resources;
    using DevExpress.XtraEditors.DXErrorProvider;

    public partial class MarqueeProgressControl : ProgressControlBase {
        /// <summary>
        /// Disposed together with this control in MarqueeProgressControlDisposed, so the control
        /// owns whichever source is assigned when it is disposed.
        /// </summary>
        private CancellationTokenSource cancellationSource;
        /// <summary>
        /// Set by SetError and cleared by SetInfoText; while true, the cancel button stays
        /// disabled.
        /// </summary>
        private bool isError;

        public MarqueeProgressControl()
            : base() {
            InitializeComponent();
            this.btnCancel.Click += this.CancelClick;
            // Cleared here although the field starts true, so the button can be enabled as soon as
            // a source is assigned, even before Start.
            this.done = false;
            this.SetCancelAvailability();
            this.marqueeProgressBarControl.Properties.Stopped = true;
            this.Disposed += this.MarqueeProgressControlDisposed;
        }

        #region IProgressControl Members
        public override CancellationTokenSource CancellationSource {
            get {
                return this.cancellationSource;
            }

            set {
                this.cancellationSource = value;
                // Re-evaluates the button because availability depends on the new source.
                this.SetCancelAvailability();
            }
        }

        public override bool IsCancellable {
            get {
                // All five conditions must hold: no error, not done, a source present, no
                // cancellation requested yet, and a token that can be cancelled.
                return
                    !this.isError &&
                    !this.done &&
                    this.CancellationSource != null && !this.cancellationSource.Token.IsCancellationRequested &&
                    this.CancellationSource.Token.CanBeCanceled;
            }
        }

        public override bool IsCancelled {
            get {
                return this.cancellationSource != null && this.cancellationSource.IsCancellationRequested;
            }
        }

        public override bool IsDone {
            get { return this.done; }
        }

        public override bool IsError {
            get { return this.isError; }
        }

        public override int Maximum { get; set; }

        public override string Title { get; set; }

        public override void Cancel() {
            if (this.IsCancellable) {
                if (this.cancellationSource.Token.CanBeCanceled) {
                    if (!this.cancellationSource.Token.IsCancellationRequested) {
                        // After this call the token reports a requested cancellation, so
                        // IsCancellable turns false and the closing SetCancelAvailability disables
                        // the button.
                        this.cancellationSource.Cancel();

                        // evtl. bestehende Fehleranzeige merken und stattdessen anzeigen
                        if (!this.lblInfoLine2.Text.StartsWith("[Cancelled]", StringComparison.Ordinal)) {
                            // The prefix is added only once; for example, "Reading" becomes
                            // "[Cancelled]Reading", and a second call leaves it unchanged.
                            this.lblInfoLine2.Text = "[Cancelled]" + this.lblInfoLine2.Text;
                            this.lblInfoLine2.ToolTip = this.lblInfoLine2.Text;
                            this.dxErrorProvider1.SetError(this.lblInfoLine1, null);
                            this.lblInfoLine1.Text = string.Empty;
                            this.lblInfoLine1.ToolTip = string.Empty;
                        }

                        this.Refresh();
                    }
                }
            }

            this.SetCancelAvailability();
        }

        public override void SetActualProgress(int value) {
            // Marquee controls don't have a value
        }

        public override void SetError(string errorText, bool isComException) {
            // Errors arriving after a cancellation request are ignored, so the "[Cancelled]" text
            // stays visible.
            if (this.cancellationSource == null || !this.cancellationSource.Token.IsCancellationRequested) {
                if (isComException) {
                    var error = InstrumentManagerResource.GenericCommunicationErrorText + Environment.NewLine + errorText;
                    this.dxErrorProvider1.SetError(this.lblInfoLine1, error);
                    this.lblInfoLine1.Text = InstrumentManagerResource.GenericCommunicationErrorText;
                    this.lblInfoLine1.ToolTip = error;
                    this.lblInfoLine2.Text = errorText;
                    this.lblInfoLine2.ToolTip = error;
                } else {
                    this.dxErrorProvider1.SetError(this.lblInfoLine1, errorText);
                    this.lblInfoLine1.Text = errorText;
                    this.lblInfoLine1.ToolTip = errorText;
                    this.lblInfoLine2.Text = string.Empty;
                    this.lblInfoLine2.ToolTip = string.Empty;
                }

                this.isError = true;
                this.SetCancelAvailability();
            }
        }

        public override void SetInfoText(string infoText) {
            this.lblInfoLine2.Text = infoText;
            this.lblInfoLine2.ToolTip = infoText;

            this.dxErrorProvider1.SetError(this.lblInfoLine1, null);
            this.lblInfoLine1.Text = string.Empty;
            this.lblInfoLine1.ToolTip = string.Empty;

            this.isError = false;
            this.SetCancelAvailability();
        }

        /// <summary>
        /// Starts as true, but the constructor sets it to false before any caller can read it.
        /// </summary>
        private bool done = true;
        public override void Start() {
            this.done = false;
            this.marqueeProgressBarControl.Properties.Stopped = false;
            this.SetCancelAvailability();
        }

        public override void Stop() {
            this.done = true;
            this.marqueeProgressBarControl.Properties.Stopped = true;
            this.SetCancelAvailability();
        }
        #endregion

        private void SetCancelAvailability() {
            this.btnCancel.Enabled = this.IsCancellable;
            this.Refresh();
        }

        private void CancelClick(object sender, EventArgs e) {
            this.Cancel();
        }

        private void MarqueeProgressControlDisposed(object sender, EventArgs e) {
            if (this.cancellationSource != null)
                this.cancellationSource.Dispose();
        }
    }
}
