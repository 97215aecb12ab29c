/*
 * Content control that adds icon and title settings as dependency properties: an icon style, an
 * icon extent, icon text, and title foreground and background brushes. It has no logic of its own,
 * so these values only matter where a style or template binds to them. Being dependency
 * properties, they can be set by bindings, styles and triggers as well as in code.
 */
using System.Windows;

namespace Telvimex.LabCore.UI.Controls.Controls
{
  public class RscbIconTextControl : System.Windows.Controls.ContentControl
  {
    public static readonly DependencyProperty IconStyleProperty =
      DependencyProperty.Register("IconStyle", typeof(Style), typeof(RscbIconTextControl));

    /// <summary>
    /// Defaults to 24.0. The literal has to stay a double, because WPF rejects a default value
    /// whose type differs from the registered property type.
    /// </summary>
    public static readonly DependencyProperty IconExtentProperty =
      DependencyProperty.Register("IconExtent", typeof(double), typeof(RscbIconTextControl), new PropertyMetadata(24.0));

    /// <summary>
    /// The empty metadata leaves the default at null.
    /// </summary>
    public static readonly DependencyProperty IconTextProperty =
      DependencyProperty.Register("IconText", typeof(string), typeof(RscbIconTextControl), new PropertyMetadata());

    /// <summary>
    /// Neither title brush is registered with metadata, so both default to null.
    /// </summary>
    public static readonly DependencyProperty TitleForegroundProperty =
      DependencyProperty.Register("TitleForeground", typeof(System.Windows.Media.Brush), typeof(RscbIconTextControl));

    public static readonly DependencyProperty TitleBackgroundProperty =
      DependencyProperty.Register("TitleBackground", typeof(System.Windows.Media.Brush), typeof(RscbIconTextControl));

    public Style IconStyle
    {
      get { return (Style)GetValue(IconStyleProperty); }
      set { SetValue(IconStyleProperty, value); }
    }

    public double IconExtent
    {
      get { return (double)GetValue(IconExtentProperty); }
      set { SetValue(IconExtentProperty, value); }
    }

    public string IconText
    {
      get { return (string)GetValue(IconTextProperty); }
      set { SetValue(IconTextProperty, value); }
    }

    public System.Windows.Media.Brush TitleForeground
    {
      get { return (System.Windows.Media.Brush)GetValue(TitleForegroundProperty); }
      set { SetValue(TitleForegroundProperty, value); }
    }

    public System.Windows.Media.Brush TitleBackground
    {
      get { return (System.Windows.Media.Brush)GetValue(TitleBackgroundProperty); }
      set { SetValue(TitleBackgroundProperty, value); }
    }
  }
}
