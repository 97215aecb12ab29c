namespace Telvimex.LabCore.ArchiveViewer.UI.Models
{
    /// <summary>
    /// ConfirmationCalloutStatusManager - Tell if the confirmationcallout is shown
    /// </summary>
    public class ConfirmationCalloutStatusManager : IConfirmationCalloutStatusManager
    {
        #region IMPLEMENTS IConfirmationCalloutStatusManager
        /// <summary>
        /// Gets or sets a value indicating whether the confirmationcallout is shown.
        /// </summary>
        /// <value>
        /// <c>true</c> if the confirmationcallout is shown; otherwise, <c>false</c>.
        /// </value>
        public bool IsConfirmationCalloutShown
        {
            // Plain flag with no change notification; whoever shows or closes the confirmation
            // callout must set it.
            get; set;
        }
        #endregion
    }
}
