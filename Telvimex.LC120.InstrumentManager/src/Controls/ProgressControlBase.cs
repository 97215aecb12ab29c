/*
 * Implements IProgressControl with inert members: getters return null, false, zero or an empty
 * string, and setters and methods do nothing. Derived controls override only what they support, so
 * callers can handle any progress control through the interface.
 */
namespace Telvimex.LC120.InstrumentManager.Controls {
    using System.Threading;
    using Telvimex.LC120.InstrumentManager.Model.Interfaces;
    using DevExpress.XtraEditors;

    public partial class ProgressControlBase : XtraUserControl, IProgressControl {
        public ProgressControlBase() {
            this.InitializeComponent();
        }

        #region IProgressControl Members

        /// <summary>
        /// The setter discards the value, so a control that does not override this never holds a
        /// source to cancel.
        /// </summary>
        public virtual CancellationTokenSource CancellationSource {
            get {
                return null;
            }

            set {
            }
        }

        /// <summary>
        /// Always false here, so a cancel button bound to it would stay disabled.
        /// </summary>
        public virtual bool IsCancellable {
            get {
                return false;
            }
        }

        public virtual bool IsCancelled {
            get {
                return false;
            }
        }

        public virtual bool IsDone {
            get {
                return false;
            }
        }

        public virtual bool IsError {
            get { return false; }
        }

        public virtual int Maximum {
            get {
                return 0;
            }

            set {
            }
        }

        public virtual string Title {
            get {
                return string.Empty;
            }

            set {
            }
        }

        /// <summary>
        /// Does nothing, so IsCancelled stays false after calling it.
        /// </summary>
        public virtual void Cancel() {
        }

        public virtual void SetActualProgress(int value) {
        }

        public virtual void SetError(string errorText, bool isComException) {
        }

        public virtual void SetInfoText(string infoText) {
        }

        /// <summary>
        /// Start and Stop have no effect here; IsDone stays false.
        /// </summary>
        public virtual void Start() {
        }

        public virtual void Stop() {
        }
        #endregion
    }
}
