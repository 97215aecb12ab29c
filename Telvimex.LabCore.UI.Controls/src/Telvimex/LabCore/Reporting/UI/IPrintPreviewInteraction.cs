using System;
using Telvimex.LabCore.Filter;

namespace Telvimex.LabCore.Reporting.UI
{
    /// <summary>
    /// A service interface for user interaction facility with the print preview Ui control.
    /// </summary>
    public interface IPrintPreviewInteraction
    {
        /// <summary>
        /// Shows the print preview.
        /// </summary>
        /// <param name="reportName">Name of the report.</param>
        /// <param name="reportDisplayName">The action hosting portlet's display name.</param>
        void Show(string reportName, string reportDisplayName);

        /// <summary>
        /// Shows the print preview.
        /// </summary>
        /// <param name="reportName">Name of the report.</param>
        /// <param name="filterCriteria">The filter criteria. </param>
        /// <param name="reportDisplayName">The action hosting portlet's display name.</param>
        void Show(string reportName, FilterCriteria filterCriteria, string reportDisplayName);

        /// <summary>
        /// Shows the print preview.
        /// </summary>
        /// <param name="reportName">Name of the report.</param>
        /// <param name="collapsePortletOnWorkflowFinished">if set to <c>true</c> send a <see cref="FinishedEvent"/> to the <see cref="IEventAggregator" /> on finish of the workflow.</param>
        /// <param name="reportDisplayName">The action hosting portlet's display name.</param>
        void Show(string reportName, bool collapsePortletOnWorkflowFinished, string reportDisplayName);

        /// <summary>
        /// Shows the print preview.
        /// </summary>
        /// <param name="reportName">Name of the report.</param>
        /// <param name="filterCriteria">The filter criteria. </param>
        /// <param name="collapsePortletOnWorkflowFinished">if set to <c>true</c> send a <see cref="FinishedEvent"/> to the <see cref="IEventAggregator" /> on finish of the workflow.</param>
        /// <param name="reportDisplayName">The action hosting portlet's display name.</param>
        void Show(string reportName, FilterCriteria filterCriteria, bool collapsePortletOnWorkflowFinished, string reportDisplayName);

        /// <summary>
        /// Shows the print preview.
        /// </summary>
        /// <param name="reportName">Name of the report.</param>
        /// <param name="filterCriteria">The filter criteria. </param>
        /// <param name="collapsePortletOnWorkflowFinished">if set to <c>true</c> send a <see cref="FinishedEvent"/> to the <see cref="IEventAggregator" /> on finish of the workflow.</param>
        /// <param name="reportDisplayName">The action hosting portlet's display name.</param>
        /// <param name="watermark">The watermark to print on the report.</param>
        void Show(string reportName, FilterCriteria filterCriteria, bool collapsePortletOnWorkflowFinished, string reportDisplayName, string watermark);

        /// <summary>
        /// Hides the print preview.
        /// </summary>
        void Hide();

        /// <summary>
        /// Gets a value indicatig whether the print preview is shown.
        /// </summary>
        bool IsShown { get; }

        /// <summary>
        /// Event fires if the print preview changes between hidden and shown
        /// </summary>
        event EventHandler PrintPreviewChanged;
    }
}
