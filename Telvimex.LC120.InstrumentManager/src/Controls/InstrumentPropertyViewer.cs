namespace Telvimex.LC120.InstrumentManager.Controls
{
    using System.ComponentModel;

    using DevExpress.XtraEditors;

    using Telvimex.LC120.InstrumentManager.Model.Interfaces;

    /// <summary>
    /// Base of the controls that show properties of one instrument: setting
    /// <see cref="Instrument"/> shows it through <see cref="RefreshView"/>, and every property
    /// change it reports reaches <see cref="OnInstrumentPropertyChanged"/>.
    /// </summary>
    public class InstrumentPropertyViewer : XtraUserControl
    {
        private IInstrument instrument;

        /// <summary>
        /// Gets or sets the instrument shown; null shows none.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IInstrument Instrument
        {
            get
            {
                return this.instrument;
            }

            set
            {
                if (this.instrument != null)
                {
                    this.instrument.PropertyChanged -= this.InstrumentPropertyChanged;
                }

                this.instrument = value;
                if (this.instrument != null)
                {
                    this.instrument.PropertyChanged += this.InstrumentPropertyChanged;
                }

                this.RefreshView();
            }
        }

        /// <summary>
        /// Shows the current instrument.
        /// </summary>
        public virtual void RefreshView()
        {
        }

        /// <summary>
        /// Handles a property change of the current instrument.
        /// </summary>
        /// <param name="sender">The instrument.</param>
        /// <param name="e">The changed property.</param>
        protected virtual void OnInstrumentPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Stops listening to the instrument.
        /// </summary>
        /// <param name="disposing">true when called from Dispose.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.instrument != null)
            {
                this.instrument.PropertyChanged -= this.InstrumentPropertyChanged;
            }

            base.Dispose(disposing);
        }

        private void InstrumentPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.OnInstrumentPropertyChanged(sender, e);
        }
    }
}
