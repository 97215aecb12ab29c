namespace Telvimex.LabCore.UI.Renderer.Controls.Breadcrumb
{
  using System.Windows;
  using System.Windows.Controls;
  using Microsoft.Practices.Unity;
  using Telvimex.LabCore.UI.Controls.ShellControls;
  using Telvimex.LabCore.UI.Renderer.PanelManagement;

  /// <summary>
  /// A specialized <see cref="BreadcrumbItemsControlItem"/> class to display the <see cref="TelvimexViewCaption"/>.
  /// </summary>
  public class BreadcrumbItemsControlTitleItem : BreadcrumbItemsControlItem
  {
    /// <summary>
    /// Identifies the TelvimexViewCaptionProperty DependencyProperty
    /// </summary>
    public static readonly DependencyProperty TelvimexViewCaptionProperty =
      DependencyProperty.Register(
        "TelvimexViewCaption",
        typeof(TelvimexViewCaption),
        typeof(BreadcrumbItemsControlTitleItem),
        new PropertyMetadata(null));

    /// <summary>
    /// Identifies the BreadcrumbNodeProperty DependencyProperty
    /// </summary>
    public static readonly DependencyProperty BreadcrumbNodeProperty =
      DependencyProperty.Register(
        "BreadcrumbNode",
        typeof(IBreadcrumbNode),
        typeof(BreadcrumbItemsControlTitleItem),
        new PropertyMetadata(null));

    /// <summary>
    /// Initializes the <see cref="BreadcrumbItemsControlTitleItem"/> class.
    /// </summary>
    static BreadcrumbItemsControlTitleItem()
    {
      // Gives the title item its own style key; its template is the one expected to bind to
      // TelvimexViewCaption and BreadcrumbNode.
      DefaultStyleKeyProperty.OverrideMetadata(
        typeof(BreadcrumbItemsControlTitleItem),
        new FrameworkPropertyMetadata(typeof(BreadcrumbItemsControlTitleItem)));
    }

    /// <summary>
    /// Get/sets the CC Title that will be displayed.
    /// </summary>
    public TelvimexViewCaption TelvimexViewCaption
    {
      get
      {
        // The property is registered with a default of null, so this returns null until a caption
        // is assigned, and templates bound to it should handle that.
        return (TelvimexViewCaption)this.GetValue(TelvimexViewCaptionProperty);
      }

      set
      {
        this.SetValue(TelvimexViewCaptionProperty, value);
      }
    }

    /// <summary>
    /// Get/sets the breadcrumb node.
    /// </summary>
    public IBreadcrumbNode BreadcrumbNode
    {
      get
      {
        // Null until assigned, since the registered default is null; the value is held as the
        // interface type, so any IBreadcrumbNode implementation may be stored.
        return (IBreadcrumbNode)this.GetValue(BreadcrumbNodeProperty);
      }

      set
      {
        this.SetValue(BreadcrumbNodeProperty, value);
      }
    }
  }
}
