/*
 * Places content into a ContentControl and keeps text in text panels. A first element that is not
 * a TextBlock becomes the Content directly. A TextBlock, or any second element, moves everything
 * into a panel. TextBlocks need a TextWrappingPanel, so when one arrives while Content is a plain
 * WrappingPanel, those children are moved into a new TextWrappingPanel. New panels take the
 * result's Orientation and the control's content alignments, and children are added through
 * AddElement.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Telvimex.LabCore.UI.Controls.Tools;

namespace Telvimex.LabCore.UI.Controls.Controls.StyleMapperResults
{
  public class RscbTextContentControlStyleMapperResult : RscbStyleMapperResultBase
  {
    public RscbTextContentControlStyleMapperResult(ContentControl contentControl) : base(contentControl)
    {
    }

    public override void AddContentToControl(UIElement content)
    {
      var contentControl = (ContentControl)Control;
      bool isTextBlock = content is TextBlock;
      // A TextBlock never becomes the bare Content, even as the first element, so text always sits
      // in a TextWrappingPanel.
      if (contentControl.Content == null && !isTextBlock)
      {
        contentControl.Content = content;
      }
      else
      {
        var panel = contentControl.Content as WrappingPanel;
        // no panel at all or text-block content without a text wrapping panel
        if (panel == null || (isTextBlock && !(panel is TextWrappingPanel)))
        {
          if (isTextBlock)
          {
            panel = new TextWrappingPanel
            {
              Style = GetTextWrappingPanelStyle()
            };
          }
          else
          {
            panel = new WrappingPanel
            {
              Style = GetWrappingPanelStyle()
            };
          }

          panel.Orientation = Orientation;
          panel.HorizontalAlignment = contentControl.HorizontalContentAlignment;
          panel.VerticalAlignment = contentControl.VerticalContentAlignment;

          // Reached with a panel only when a TextBlock replaces a plain WrappingPanel. Its
          // children are cleared out before being re-added, because a WPF element can have only
          // one panel parent.
          var textWrappingPanel = contentControl.Content as WrappingPanel;
          if (textWrappingPanel != null)
          {
            contentControl.Content = null;
            var children = textWrappingPanel.Children.Cast<UIElement>().ToList();
            textWrappingPanel.Children.Clear();
            foreach (var child in children)
            {
              panel.AddElement(child);
            }
          }
          else
          {
            // The single earlier element goes in first so order is kept: an Image followed by a
            // TextBlock yields a TextWrappingPanel holding Image, then TextBlock.
            var currentContent = contentControl.Content as UIElement;
            if (currentContent != null)
            {
              // the first child was done without a containing wrapping panel - now we have multiple
              contentControl.Content = null;
              panel.AddElement(currentContent);
            }
          }
          contentControl.Content = panel;
        }
        panel.AddElement(content);
      }
    }

    public override UIElement LastChildOfControl
    {
      get
      {
        var myControl = Control as ContentControl;
        if (myControl != null)
        {
          // Checked before WrappingPanel because a TextWrappingPanel is also a WrappingPanel, and
          // its last element is read through Elements instead of Children.
          var wp = myControl.Content as TextWrappingPanel;
          if (wp != null)
          {
            return wp.Elements.LastOrDefault();
          }
          var wrappingPanel = myControl.Content as WrappingPanel;
          if (wrappingPanel != null)
          {
            return wrappingPanel.Children.Cast<UIElement>().LastOrDefault();
          }
          return myControl.Content as UIElement;
        }
        return null;
      }
    }

    private Style textWrappingStyle;

    /// <summary>
    /// Cached per instance after the first lookup.
    /// </summary>
    private Style GetTextWrappingPanelStyle()
    {
      return textWrappingStyle ?? (textWrappingStyle = ResourceTools.GetStyleResource("RSCBTextWrappingPanel"));
    }

    /// <summary>
    /// Not cached; it is fetched from application resources on every call, unlike the text panel
    /// style.
    /// </summary>
    private static Style GetWrappingPanelStyle()
    {
      return ResourceTools.GetApplicationResource<Style>("RSCBWrappingPanel");
    }
  }
}
