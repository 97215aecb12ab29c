/*
 * Carries how an activity ended. ActivityRunner checks Error before IsCanceled, so arguments that
 * carry both an error and IsCanceled count as a failure.
 */
using System;

namespace Telvimex.LabCore.Activities
{
  /// <summary>
  /// How an activity ended: successfully, with an error, or canceled.
  /// </summary>
  public class ActivityCompletedEventArgs : EventArgs
  {
    /// <summary>
    /// Neither an error nor a cancellation: the success case.
    /// </summary>
    public ActivityCompletedEventArgs(IActivity activity)
      : this(activity, null, false)
    {
    }

    public ActivityCompletedEventArgs(IActivity activity, bool isCanceled)
      : this(activity, null, isCanceled)
    {
    }

    public ActivityCompletedEventArgs(IActivity activity, Exception error, bool isCanceled)
    {
      Activity = activity;
      Error = error;
      IsCanceled = isCanceled;
    }

    public IActivity Activity { get; private set; }

    public Exception Error { get; set; }

    public bool IsCanceled { get; set; }
  }
}
