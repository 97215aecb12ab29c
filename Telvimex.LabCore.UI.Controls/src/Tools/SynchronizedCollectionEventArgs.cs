using System;

namespace Telvimex.LabCore.UI.Controls.Tools
{
  /// <summary>
  /// Represents an event argument that indicates the synchronized
  /// collection type and the direction of the synchronization.
  /// </summary>
  internal class SynchronizedCollectionEventArgs : EventArgs
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="SynchronizedCollectionEventArgs"/> class.
    /// </summary>
    /// <param name="direction">The direction.</param>
    public SynchronizedCollectionEventArgs(SynchronizedCollectionSynchronizationDirection direction)
    {
      // The direction is fixed here. The private setter keeps it read-only for event handlers.
      SynchronizationDirection = direction;
    }

    /// <summary>
    /// Gets the direction of the synchronization.
    /// </summary>
    /// <value>The collection synchronization direction.</value>
    public SynchronizedCollectionSynchronizationDirection SynchronizationDirection { get; private set; }
  }
}
