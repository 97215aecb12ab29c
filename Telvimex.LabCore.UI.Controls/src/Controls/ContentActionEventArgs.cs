/*
 * Event data for a content action: a context string, an optional path, and a flag a handler sets
 * once it has handled the content update.
 */
using System;

namespace Telvimex.LabCore.UI.Controls.Controls
{
  public class ContentActionEventArgs : EventArgs
  {
    public ContentActionEventArgs(string actionContext)
    {
      ActionContext = actionContext;
    }

    /// <summary>
    /// The first argument becomes ActionContext; with the one-argument constructor ActionPath stays
    /// null.
    /// </summary>
    public ContentActionEventArgs(string actionType, string actionParameter)
      : this(actionType)
    {
      ActionPath = actionParameter;
    }

    public string ActionContext { get; private set; }

    public string ActionPath { get; private set; }

    public bool ContentUpdateHandled { get; set; }
  }
}
