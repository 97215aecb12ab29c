/*
 * Abstract base for the results style mappers return. It holds the created control, the
 * AreChildNodesProcessed flag, and an Orientation that defaults to Horizontal, which subclasses
 * apply to the panels they build. Subclasses decide how content is added and which element counts
 * as the last child.
 */
using System.Windows;
using System.Windows.Controls;

namespace Telvimex.LabCore.UI.Controls.Controls.StyleMapperResults
{
  public abstract class RscbStyleMapperResultBase
  {
    /// <summary>
    /// Used directly only by results that have no control, so Control stays null.
    /// </summary>
    protected RscbStyleMapperResultBase()
    {
      Orientation = Orientation.Horizontal;
    }

    protected RscbStyleMapperResultBase(FrameworkElement control) : this()
    {
      Control = control;
    }

    public Orientation Orientation { get; set; }

    public FrameworkElement Control { get; private set; }

    public bool AreChildNodesProcessed { get; set; }

    public abstract void AddContentToControl(UIElement content);
    public abstract UIElement LastChildOfControl { get; }
  }
}
