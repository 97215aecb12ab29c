namespace Telvimex.LabCore.UI.Renderer.Controls.Breadcrumb
{
  using System.Windows;

  /// <summary>
  /// A specialize <see cref="BreadcrumbItemsControlItem"/> class for the 1st item.
  /// </summary>
  public class BreadcrumbItemsControlFirstItem : BreadcrumbItemsControlItem
  {
    /// <summary>
    /// Initializes the <see cref="BreadcrumbItemsControlFirstItem"/> class.
    /// </summary>
    static BreadcrumbItemsControlFirstItem()
    {
      // Each subclass needs its own override; without it this type would inherit the base item's
      // default style key and look like a middle item.
      DefaultStyleKeyProperty.OverrideMetadata(
        typeof(BreadcrumbItemsControlFirstItem),
        new FrameworkPropertyMetadata(typeof(BreadcrumbItemsControlFirstItem)));
    }
  }
}
