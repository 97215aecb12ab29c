/*
 * Exports entity tables and reports. The entity exports differ only in that one also takes the
 * filter criteria used. The detail export returns a configured report instead of writing it, so
 * the caller can pass that report to SaveReport with a path.
 */
namespace Telvimex.LabCore.ArchiveViewer.Reporting
{
  using System.Collections.ObjectModel;
  using System.Data;
  using DevExpress.XtraReports.UI;
  using Contracts.Reporting;

  public interface IReportExporter
  {
    void ExportEntities(DataTable entities, string exportPath, string dataProcessorName, Collection<string> filterCriteriaUsed, ReportPageOrientation reportPageOrientation);
    void ExportAllEntities(DataTable entities, string exportPath, string dataProcessorName, ReportPageOrientation reportPageOrientation);
    XtraReport ExportDetailReport(XtraReport detailReport, string dataProcessorName, ReportPageOrientation reportPageOrientation);
    void SaveReport(XtraReport report, string exportPath);
  }
}
