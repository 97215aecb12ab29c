/*
 * Result for an element that yields no control. Control stays null, AreChildNodesProcessed is set
 * on construction, no last child is reported, and adding content throws InvalidOperationException.
 */
using System;
using System.Windows;

namespace Telvimex.LabCore.UI.Controls.Controls.StyleMapperResults
{
  public class RscbIgnoreElementStyleMapperResult : RscbStyleMapperResultBase
  {
    public RscbIgnoreElementStyleMapperResult()
    {
      AreChildNodesProcessed = true;
    }

    public override void AddContentToControl(UIElement content)
    {
      throw new InvalidOperationException("Cannot add content to an ignored element.");
    }

    public override UIElement LastChildOfControl
    {
      get { return null; }
    }
  }
}
