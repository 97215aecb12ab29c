namespace Telvimex.LabCore.UI.Renderer.Controls.Breadcrumb
{
  using System.Windows;

  /// <summary>
  /// A specialized <see cref="BreadcrumbItemsControlItem"/> class for the last item.
  /// </summary>
  public class BreadcrumbItemsControlLastItem : BreadcrumbItemsControlItem
  {
    /// <summary>
    /// Initializes the <see cref="BreadcrumbItemsControlLastItem"/> class.
    /// </summary>
    static BreadcrumbItemsControlLastItem()
    {
      // Gives the last item its own default style key, so the theme can style it apart from the
      // other items.
      DefaultStyleKeyProperty.OverrideMetadata(
        typeof(BreadcrumbItemsControlLastItem),
        new FrameworkPropertyMetadata(typeof(BreadcrumbItemsControlLastItem)));
    }
  }
}
