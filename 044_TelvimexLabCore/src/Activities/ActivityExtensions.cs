using System;
using System.Collections.Generic;

namespace Telvimex.LabCore.Activities
{
  /// <summary>
  /// Helpers to run several activities as one and to get at the error an activity reported.
  /// </summary>
  public static class ActivityExtensions
  {
    public static CompositeActivity AsCompositeActivity(this IEnumerable<IActivity> activities)
    {
      return new CompositeActivity(activities);
    }

    public static CompositeActivity AsCompositeActivity(this IActivity activity)
    {
      return new CompositeActivity(activity.ToEnumerable());
    }

    public static CompositeActivity<TResult> AsCompositeActivity<TResult>(this IEnumerable<IActivity> activities)
    {
      return new CompositeActivity<TResult>(activities);
    }

    /// <summary>
    /// The exception an activity reported, without the <see cref="ActivityException"/>s the
    /// runners wrapped it in.
    /// </summary>
    public static Exception UnwrapUnderlyingException(this Exception exception)
    {
      while (exception is ActivityException && exception.InnerException != null)
      {
        exception = exception.InnerException;
      }

      return exception;
    }
  }
}
