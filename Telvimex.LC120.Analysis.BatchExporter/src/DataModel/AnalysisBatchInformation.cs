using System;
using Telvimex.LC120.Analysis.BatchExporter.Interface.Constants;

namespace Telvimex.LC120.Analysis.BatchExporter.DataModel
{
  /// <summary>
  /// Analysis Batch Information
  /// </summary>
  public class AnalysisBatchInformation
  {
    /// <summary>
    /// Gets or sets the analysis id.
    /// </summary>
    /// <value>The analysis id.</value>
    public Guid AnalysisId { get; set; }
    /// <summary>
    /// Gets or sets the analysis module id.
    /// </summary>
    /// <value>The analysis module id.</value>
    public string AnalysisModuleId { get; set; }
    /// <summary>
    /// Gets or sets the name of the analysis.
    /// </summary>
    /// <value>The name of the analysis.</value>
    public string AnalysisName { get; set; }
    /// <summary>
    /// Gets the description of the analysis.
    /// </summary>
    /// <value>The description.</value>
    public string Description
    {
      // Combines the analysis name with the experiment file name, e.g. "Peak Fit (run1.lc)"; a
      // missing file info leaves the parentheses empty, as in "Peak Fit ()".
      get
      {
        // The current culture is passed explicitly, so this text is meant for display only and
        // should not be parsed back into its parts.
        return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0} ({1})", AnalysisName, ExperimentFileInfo != null ? ExperimentFileInfo.Name : null);
      }
    }
    /// <summary>
    /// Gets or sets the experiment file info.
    /// </summary>
    /// <value>The experiment file info.</value>
    public System.IO.FileInfo ExperimentFileInfo { get; set; }
    /// <summary>
    /// Gets or sets a value indicating whether this instance is included.
    /// </summary>
    /// <value><c>true</c> if included; otherwise, <c>false</c>.</value>
    public bool Included { get; set; }
  }
}
