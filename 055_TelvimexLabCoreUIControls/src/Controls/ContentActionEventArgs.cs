using System;

namespace Telvimex.LabCore.UI.Controls.Controls
{
  public class ContentActionEventArgs : EventArgs
  {
    public ContentActionEventArgs(string actionContext)
    {
      ActionContext = actionContext;
    }

    public ContentActionEventArgs(string actionContext, string actionPath)
      : this(actionContext)
    {
      ActionPath = actionPath;
    }

    public string ActionContext { get; private set; }

    public string ActionPath { get; private set; }

    /// <summary>
    /// Handlers may set this; the raiser can read it back once the event returns.
    /// </summary>
    public bool ContentUpdateHandled { get; set; }
  }
}
