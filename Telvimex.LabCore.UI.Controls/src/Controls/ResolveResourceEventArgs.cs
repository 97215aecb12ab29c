/*
 * Event data asking a handler to resolve a resource name, relative to a base name, into a URI.
 */
using System;

namespace Telvimex.LabCore.UI.Controls.Controls
{
  public class ResolveResourceEventArgs : EventArgs
  {
    public ResolveResourceEventArgs(string baseResourceName, string resourceName)
    {
      BaseResourceName = baseResourceName;
      ResourceName = resourceName;
    }

    public string ResourceName { get; private set; }
    public string BaseResourceName { get; private set; }
    /// <summary>
    /// Stays null until a handler sets it.
    /// </summary>
    public Uri ResolvedUri { get; set; }
  }
}
