/*
 * Event data asking a handler to fetch a named resource as a stream and return it through the
 * stored callback.
 */
using System;
using System.IO;
using System.Diagnostics.CodeAnalysis;

namespace Telvimex.LabCore.UI.Controls.Controls
{
  public class GetResourceAsyncEventArgs : EventArgs
  {
    [SuppressMessage("Code Contracts", "RE0001:Source not available", Justification = "Validated with Code Contracts")]
    public GetResourceAsyncEventArgs(string resourceName, AsyncQueryCallback<Stream> callback)
    {
      // Only the callback is checked; the resource name may be null, and both setters are public,
      // so the check covers construction only.
      Guard.ArgumentIsNotNull(callback, () => callback);

      ResourceName = resourceName;
      Callback = callback;
    }

    public string ResourceName { get; set; }
    public AsyncQueryCallback<Stream> Callback { get; set; }
  }
}
