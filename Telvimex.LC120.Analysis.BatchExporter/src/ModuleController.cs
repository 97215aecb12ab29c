using System;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.Services;
using Telvimex.LC120.Analysis.BatchExporter.Constants;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.Constants;
using Telvimex.LC120.Infrastructure.Interface.Services;

namespace Telvimex.LC120.Analysis.BatchExporter
{
  /// <summary>
  /// Module Controller Class
  /// </summary>
  public class ModuleController : WorkItemController
  {
    #region Private Fields

    private IShellExtensionService shellExtensionService;

    #endregion

    #region Overrides
    
    /// <summary>
    /// Runs this instance.
    /// </summary>
    public override void Run()
    {
      // Get service
      this.shellExtensionService = base.WorkItem.Services.Get<IShellExtensionService>();

      // The service must be fetched before ExtendShell, which uses it to register the menu item
      // and link.
      this.ExtendShell();
    }

    #endregion

    #region Private methods

    private void ExtendShell()
    {
      // This name must match the CommandHandler attribute below, or the menu item and quick-start
      // link reach no handler.
      Command batchExportCommand = this.WorkItem.Commands["BatchExportCommand"];

      this.shellExtensionService.AddToolsMenuItem(Properties.Resources.BatchExportMenuItemCaption, batchExportCommand);
      this.shellExtensionService.AddStartupWizardQuickStartLink(Properties.Resources.BatchExportQuickStartItemCaption, batchExportCommand);
    }

    #endregion

    #region Command Handlers

    /// <summary>
    /// Batches the export handler.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    [CommandHandler("BatchExportCommand")]
    public void BatchExportHandler(object sender, EventArgs e)
    {
      // The wait cursor covers the wizard's construction; the finally block always restores the
      // default cursor, even when construction or display throws.
      this.shellExtensionService.ShowWaitCursor();

      // The wizard is created as a smart part of this work item, so it is disposed by the using
      // block and also removed by hand below.
      BatchExportWizard batchExportWizard = this.WorkItem.SmartParts.AddNew<BatchExportWizard>();
      
      try
      {
        using (batchExportWizard)
        {
          batchExportWizard.ShowDialog();
        }
      }
      finally
      {
        // remove manully because Dispose() could be called after work item termination
        // if so, the parent's smart part collection couldn't be accessed and errors would occur
        this.WorkItem.SmartParts.Remove(batchExportWizard);
        this.shellExtensionService.ShowDefaultCursor();
      }
    }
    #endregion
  }
}
