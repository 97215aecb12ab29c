namespace Telvimex.LC120.Analysis
{
  using System;
  using System.Windows.Forms;
  using CABDevExpress.Workspaces;
  using Infrastructure.Interface;
  using Microsoft.Practices.CompositeUI.Utility;
  using DevExpress.XtraTab;

  /// <summary>
  /// Base interface for analysis views.
  /// </summary>
  public interface IAnalysisView
  {
    /// <summary>
    /// Subscription to the event.
    /// </summary>
    event EventHandler<AnalysisLoosingFocusEventArgs> AnalysisLoosingFocus;

    /// <summary>
    /// Gets the current workspace view.
    /// </summary>
    XtraTabWorkspace AnalysisWorkspace { get; }

    /// <summary>
    /// Gets or sets a value indicating whether has the analysis units related data.
    /// </summary>
    bool HasRawData { get; set; }

    /// <summary>
    /// Gets the name of the workspace.
    /// </summary>
    string WorkspaceName { get; }

    /// <summary>
    /// The IWorkspace interface has a ReadOnlyDictionary of all the controls in the Workspace to their WorkspacePage
    /// To access the workspace from a custom class without knowing the control used in the view.
    /// </summary>
    ReadOnlyDictionary<Control, XtraTabPage> WorkspacePages { get; }
  }
}
