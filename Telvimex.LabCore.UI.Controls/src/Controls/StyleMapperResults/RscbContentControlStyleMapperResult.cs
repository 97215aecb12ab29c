/*
 * Places rendered content into a ContentControl. The first element becomes its Content directly.
 * From the second element on, the content lives in a WrappingPanel styled with the
 * RSCBWrappingPanel resource, and the earlier single element is moved into that panel first.
 * LastChildOfControl reports the most recently added element in both layouts.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Telvimex.LabCore.UI.Controls.Tools;

namespace Telvimex.LabCore.UI.Controls.Controls.StyleMapperResults
{
  public class RscbContentControlStyleMapperResult : RscbStyleMapperResultBase
  {
    public RscbContentControlStyleMapperResult(ContentControl contentControl)
      : base(contentControl)
    {
    }

    /// <summary>
    /// Applied only when the panel is created and only if non-zero; 0 leaves the panel's own line
    /// spacing.
    /// </summary>
    public double LineSpacing { get; set; }

    public override void AddContentToControl(UIElement content)
    {
      var myControl = (ContentControl)Control;
      if (myControl.Content == null)
      {
        myControl.Content = content;
      }
      else
      {
        var wp = myControl.Content as WrappingPanel;
        if (wp == null)
        {
          wp = new WrappingPanel()
          {
            Orientation = Orientation,
            Style = GetContainerStyle()
          };

          if (LineSpacing != 0.0)
          {
            wp.LineSpacing = LineSpacing;
          }

          // If the current Content is not a UIElement, it is not moved and is simply replaced by
          // the panel.
          var currentContent = myControl.Content as UIElement;
          if (currentContent != null)
          {
            // the first child was done without a containing wrapping panel - now we have multiple
            myControl.Content = null;
            wp.Children.Add(currentContent);
          }
          myControl.Content = wp;
        }
        wp.Children.Add(content);
      }
    }

    public override UIElement LastChildOfControl
    {
      get
      {
        var myControl = Control as ContentControl;
        if (myControl != null)
        {
          var wp = myControl.Content as WrappingPanel;
          if (wp != null)
          {
            return wp.Children.Cast<UIElement>().LastOrDefault();
          }

          // Single-element case, or null when nothing was added yet.
          return myControl.Content as UIElement;
        }
        return null;
      }
    }

    private Style containerStyle;

    private Style GetContainerStyle()
    {
      // Looked up once per instance and then reused from the cache.
      return containerStyle ?? (containerStyle = ResourceTools.GetStyleResource("RSCBWrappingPanel"));
    }
  }
}
