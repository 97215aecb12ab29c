namespace Telvimex.LabCore.ArchiveViewer.UI.Models
{
    /// <summary>
    /// Object used to control the status of the confirmation callout, it's open, close,etc.
    /// </summary>
    public interface IConfirmationCalloutStatusManager
    {
        /// <summary>
        /// Gets or sets a value indicating whether the confirmation callout is shown.
        /// </summary>
        bool IsConfirmationCalloutShown { get; set; }
    }
}
