using Telvimex.LabCore.Filter;
using Telvimex.LabCore.UI.Controls.Controls;

namespace Telvimex.LabCore.Reporting.UI
{
    /// <summary>
    /// Defines a service interface which creates different kind of reports for a Telvimex labcore table view.
    /// </summary>
    public interface ITableReportHandler
    {
        /// <summary>
        /// Exports the table content as a csv file.
        /// </summary>
        /// <param name="telvimexTable">The control which represents the table view </param>
        /// <param name="delimiter">The delimiter for the csv file.</param>
        /// <param name="reportDisplayName">The action hosting portlet's display name.</param>
        void ExportAsCsv(TelvimexTable telvimexTable, string delimiter, string reportDisplayName);

        /// <summary>
        /// Creates a print preview report for the table data.
        /// </summary>
        /// <param name="telvimexTable">The control which represents the table view </param>
        /// <param name="loggedUserName">The logged in user's name.</param>
        /// <param name="breadcrumbs">The breadcrumbs which will be printed to the table report.</param>
        /// <param name="reportDisplayName">The action hosting portlet's display name.</param>
        /// <param name="collapsePortletOnWorkflowFinished">if set to <c>true</c> collapse the portlet when the print preview is finished.</param>
        void PrintPreview(TelvimexTable telvimexTable, string loggedUserName, string breadcrumbs, string reportDisplayName, bool collapsePortletOnWorkflowFinished);

        /// <summary>
        /// Creates a print preview report for the table data. This overload allows to define a specific template.
        /// </summary>
        /// <param name="telvimexTable">The control which represents the table view </param>
        /// <param name="loggedUserName">The logged in user's name.</param>
        /// <param name="breadcrumbs">The breadcrumbs which will be printed to the table report.</param>
        /// <param name="reportDisplayName">The action hosting portlet's display name.</param>
        /// <param name="collapsePortletOnWorkflowFinished">if set to <c>true</c> collapse the portlet when the print preview is finished.</param>
        /// <param name="templateName">Name of the template.</param>
        void PrintPreview(TelvimexTable telvimexTable, string loggedUserName, string breadcrumbs, string reportDisplayName, bool collapsePortletOnWorkflowFinished, string templateName);

        /// <summary>
        /// Creates a print preview report for the table data. This is an extended version which allows to apply an already active filter to the report.
        /// </summary>
        /// <param name="telvimexTable">The control which represents the table view </param>
        /// <param name="loggedUserName">The logged in user's name.</param>
        /// <param name="breadcrumbs">The breadcrumbs which will be printed to the table report.</param>
        /// <param name="reportDisplayName">The action hosting portlet's display name.</param>
        /// <param name="filterName">Name of the filter which is already applied to the telvimexTable.</param>
        /// <param name="filterCriteria">The filter criteria which is already applied to the telvimexTable.</param>
        /// <param name="collapsePortletOnWorkflowFinished">if set to <c>true</c> collapse the portlet when the print preview is finished.</param>
        void PrintPreview(TelvimexTable telvimexTable, string loggedUserName, string breadcrumbs, string reportDisplayName,
                          string filterName, FilterCriteria filterCriteria, bool collapsePortletOnWorkflowFinished);

        /// <summary>
        /// Creates a print preview report for the table data. This is an extended version which allows to apply an already active filter to the report and to define a specific template.
        /// </summary>
        /// <param name="telvimexTable">The control which represents the table view </param>
        /// <param name="loggedUserName">The logged in user's name.</param>
        /// <param name="breadcrumbs">The breadcrumbs which will be printed to the table report.</param>
        /// <param name="reportDisplayName">The action hosting portlet's display name.</param>
        /// <param name="filterName">Name of the filter which is already applied to the telvimexTable.</param>
        /// <param name="filterCriteria">The filter criteria which is already applied to the telvimexTable.</param>
        /// <param name="collapsePortletOnWorkflowFinished">if set to <c>true</c> collapse the portlet when the print preview is finished.</param>
        /// <param name="templateName">Name of the template.</param>
        void PrintPreview(TelvimexTable telvimexTable, string loggedUserName, string breadcrumbs, string reportDisplayName,
                          string filterName, FilterCriteria filterCriteria, bool collapsePortletOnWorkflowFinished, string templateName);
    }
}
