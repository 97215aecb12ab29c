/*
 * Supplies the archive viewer settings and checks whether the settings file is correct.
 */
namespace Telvimex.LabCore.ArchiveViewer.Reporting
{
  using Contracts.Reporting;

  public interface IArchiveViewerSettingsProvider
  {
    ArchiveViewerSettings GetSettings();

    bool IsCorrectSettingsFile();
  }
}
