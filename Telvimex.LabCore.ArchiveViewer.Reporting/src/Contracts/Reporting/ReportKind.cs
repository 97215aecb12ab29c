/*
 * Names the two kinds of report, overview and details, that report names are created for.
 */
namespace Telvimex.LabCore.ArchiveViewer.Contracts.Reporting
{
  public enum ReportKind
  {
    Overview, Details
  }
}
