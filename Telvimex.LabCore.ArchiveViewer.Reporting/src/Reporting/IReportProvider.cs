/*
 * Provides the overview report template, applies the data processor and page orientation to a
 * template, and exports a finished report to a path.
 */
namespace Telvimex.LabCore.ArchiveViewer.Reporting
{
  using DevExpress.XtraReports.UI;
  using Contracts.Reporting;

  public interface IReportProvider
  {
    XtraReport GetOverviewReport();

    XtraReport ApplyReportConfiguration(XtraReport reportTemplate, string dataProcessorName, ReportPageOrientation reportPageOrientation);

    void ExportReport(XtraReport report, string path);
  }
}
