namespace Telvimex.LabCore.UI.Renderer.Controls.Breadcrumb
{
  using System.Windows;

  /// <summary>
  /// A specialized <see cref="BreadcrumbItemsControlItem"/> class for the single item.
  /// </summary>
  public class BreadcrumbItemsControlSingleItem : BreadcrumbItemsControlItem
  {
    /// <summary>
    /// Initializes the <see cref="BreadcrumbItemsControlSingleItem"/> class.
    /// </summary>
    static BreadcrumbItemsControlSingleItem()
    {
      // Own style key for the case where the path holds exactly one item, so it can use both first
      // and last edge styling.
      DefaultStyleKeyProperty.OverrideMetadata(
        typeof(BreadcrumbItemsControlSingleItem),
        new FrameworkPropertyMetadata(typeof(BreadcrumbItemsControlSingleItem)));
    }
  }
}
