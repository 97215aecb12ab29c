/*
 * Result for a control that takes no child content: adding content throws, AreChildNodesProcessed
 * is set on construction, and the control itself is reported as the last child.
 */
using System;
using System.Windows;

namespace Telvimex.LabCore.UI.Controls.Controls.StyleMapperResults
{
  public class RscbLeafControlStyleMapperResult : RscbStyleMapperResultBase
  {
    public RscbLeafControlStyleMapperResult(FrameworkElement element)
      : base(element)
    {
      AreChildNodesProcessed = true;
    }

    public override void AddContentToControl(UIElement content)
    {
      throw new InvalidOperationException("Cannot add content to a leaf control.");
    }

    public override UIElement LastChildOfControl
    {
      get { return Control; }
    }
  }
}
