using System;

namespace Telvimex.LC120.ControlKit
{
  /// <summary>
  /// Defines a parameter passed as argument to <see cref="EventHandler{T}"/> and its convenience methods.
  /// </summary>
  public class EventArgs<T> : EventArgs
  {
    /// <summary>
    /// Set only in the constructor; there is no setter, so handlers cannot replace Data.
    /// </summary>
    T _data;

    /// <summary>
    /// Initializes a new <see cref="EventArgs{T}"/> instance.
    /// </summary>
    /// <param name="data"></param>
    public EventArgs(T data)
    {
      _data = data;
    }

    /// <summary>
    /// Gets the data.
    /// </summary>
    /// <value>The data.</value>
    public T Data
    {
      get { return _data; }
    }
  }
}
