using Microsoft.Practices.CompositeUI;
using Telvimex.LC120.Infrastructure.Interface;
using Microsoft.Practices.ObjectBuilder;

namespace Telvimex.LC120.Analysis.BatchExporter
{
  /// <summary>
  /// Module
  /// </summary>
  public class Module : ModuleInit
  {
    #region Private Fields

    /// <summary>
    /// Kept so that Load can attach the controller work item under the root work item.
    /// </summary>
    private WorkItem rootWorkItem;

    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="Module"/> class.
    /// </summary>
    /// <param name="rootWorkItem">The root work item.</param>
    [InjectionConstructor]
    public Module([ServiceDependency]WorkItem rootWorkItem)
      : base()
    {
      this.rootWorkItem = rootWorkItem;
    }

    #endregion

    #region Overrides

    /// <summary>
    /// Called when [init].
    /// </summary>
    public override void Load()
    {
      // call base module
      base.Load();

      // start module controller
      //--------------------------
      ControlledWorkItem<ModuleController> controller = this.rootWorkItem.WorkItems.AddNew<ControlledWorkItem<ModuleController>>();
      // Run registers the shell menu item and quick-start link, so the batch export entry points
      // exist only after this call.
      controller.Controller.Run();

      return;
    }

    #endregion
  }
}
