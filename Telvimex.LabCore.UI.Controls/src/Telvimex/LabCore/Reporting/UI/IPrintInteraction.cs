using Telvimex.LabCore.Filter;

namespace Telvimex.LabCore.Reporting.UI
{
    /// <summary>
    /// A service interface for user interaction facility with a PDF printing process.
    /// </summary>
    public interface IPrintInteraction
    {
        /// <summary>
        /// Saves the given report as a PDF file.
        /// </summary>
        /// <param name="reportName">Name of the report.</param>
        /// <param name="filterCriteria">The filter criteria.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="reportDisplayName">The action hosting portlet display name.</param>
        void SaveAsPdf(string reportName, FilterCriteria filterCriteria, AsyncOperationCallback callback, string reportDisplayName);
    }
}
