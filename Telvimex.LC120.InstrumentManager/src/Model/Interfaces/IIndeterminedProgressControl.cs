namespace Telvimex.LC120.InstrumentManager.Model.Interfaces
{
    /// <summary>
    /// Interface for IndeterminedProgressControlForm.
    /// </summary>
    public interface IIndeterminedProgressControl
    {
        /// <summary>
        /// Gets or sets title of control.
        /// </summary>
        string Title { get; set; }

        /// <summary>
        /// Closes control.
        /// </summary>
        void Close();

        /// <summary>
        /// Sets error.
        /// </summary>
        /// <param name="errorText">Error text.</param>
        void SetError(string errorText);

        /// <summary>
        /// Sets info text.
        /// </summary>
        /// <param name="infoText">Info text.</param>
        void SetInfoText(string infoText);

        /// <summary>
        /// Shows control.
        /// </summary>
        void Show();

        /// <summary>
        /// Starts control.
        /// </summary>
        void Start();

        /// <summary>
        /// Stops control.
        /// </summary>
        void Stop();
    }
}
