/*
 * Builds report names from a data processor name and report kind, and numbered file names for
 * split parts.
 */
namespace Telvimex.LabCore.ArchiveViewer.Reporting
{
  using Contracts.Reporting;

  public interface IReportNameCreator
  {
    string CreateReportName(string dataProcessorName, ReportKind reportKind);
    string CreateFileNameWithPart(int part, string fileName);
  }
}
